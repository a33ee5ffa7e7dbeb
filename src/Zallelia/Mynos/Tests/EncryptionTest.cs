using SharpUnit;
using Zallelia.Mynos.Util;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// Tests the encryption.
	/// </summary>
	public class EncryptionTest : TestCase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.EncryptionTest"/> class.
		/// </summary>
		public EncryptionTest() {}
		
		/// <summary>
		/// Tests encryption of saved games.
		/// </summary>
		[UnitTest()]
		public void TestEncryption()
		{
			string message = "This is a test message.";
			// The round trip holds only if Decrypt reverses Encrypt exactly for this string.
			byte[] encrypted = Encryption.Encrypt(message);
			Assert.Equal(message, Encryption.Decrypt(encrypted));
		}
	}
}
