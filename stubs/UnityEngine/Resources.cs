// Stand-in for the Unity engine: assets loaded by path, from what the host has put there or from
// the files under Assets/Resources.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Loads an asset by its path below a Resources folder, without its file ending.
	/// </summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> placed = new Dictionary<string, Object>();

		/// <summary>
		/// The host's part: puts an object (a prefab the engine would have) under a path.
		/// </summary>
		public static void Put(string path, Object asset)
		{
			placed[path] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			if (placed.TryGetValue(path, out asset))
			{
				return asset;
			}
			string folder = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
			{
				return null;
			}
			string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
			return file == null ? null : AssetFile.Read(Path.GetFileName(file), File.ReadAllBytes(file));
		}
	}

	/// <summary>
	/// Turns an asset file into its object by its ending: a PNG into a Texture2D of its size, a WAV
	/// into an AudioClip of its length.
	/// </summary>
	internal static class AssetFile
	{
		internal static Object Read(string fileName, byte[] data)
		{
			string name = Path.GetFileNameWithoutExtension(fileName);
			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
				case ".png":
					return new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = name };
				case ".wav":
					return new AudioClip { name = name, length = WavLength(data) };
				case ".ttf":
					return new Font { name = name };
				default:
					return null;
			}
		}

		private static int BigEndian(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		/// <summary>
		/// The length in seconds: the size of the "data" chunk over the bytes per second of "fmt ".
		/// </summary>
		private static float WavLength(byte[] data)
		{
			int bytesPerSecond = 0;
			for (int offset = 12; offset + 8 <= data.Length;)
			{
				string chunk = System.Text.Encoding.ASCII.GetString(data, offset, 4);
				int size = System.BitConverter.ToInt32(data, offset + 4);
				if (chunk == "fmt ")
				{
					bytesPerSecond = System.BitConverter.ToInt32(data, offset + 16);
				}
				else if (chunk == "data")
				{
					return bytesPerSecond == 0 ? 0f : (float)size / bytesPerSecond;
				}
				offset += 8 + size + (size & 1);
			}
			return 0f;
		}
	}
}
