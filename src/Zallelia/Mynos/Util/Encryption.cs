using System.Security.Cryptography;
using System.Text;

namespace Zallelia.Mynos.Util
{
	/// <summary>
	/// Encrypts savegames with AES (CBC, PKCS7 padding) under a key derived from the framework's
	/// passphrase with PBKDF2. Each message gets a new random IV, which precedes the cipher text.
	/// </summary>
	public static class Encryption
	{
		private const string Passphrase = "Zallelia.Mynos savegame";

		private static readonly byte[] Salt = Encoding.UTF8.GetBytes("Mynos.Salt");

		private const int Iterations = 10000;

		private static readonly byte[] Key = Rfc2898DeriveBytes.Pbkdf2(Passphrase, Salt, Iterations, HashAlgorithmName.SHA256, 32);

		/// <summary>
		/// The text, UTF-8 encoded and encrypted.
		/// </summary>
		public static byte[] Encrypt(string text)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				aes.GenerateIV();
				byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV, PaddingMode.PKCS7);
				byte[] result = new byte[aes.IV.Length + cipher.Length];
				aes.IV.CopyTo(result, 0);
				cipher.CopyTo(result, aes.IV.Length);
				return result;
			}
		}

		/// <summary>
		/// The text that Encrypt turned into the data.
		/// </summary>
		public static string Decrypt(byte[] data)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = Key;
				int ivLength = aes.BlockSize / 8;
				byte[] iv = new byte[ivLength];
				System.Array.Copy(data, iv, ivLength);
				byte[] cipher = new byte[data.Length - ivLength];
				System.Array.Copy(data, ivLength, cipher, 0, cipher.Length);
				return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, iv, PaddingMode.PKCS7));
			}
		}
	}
}
