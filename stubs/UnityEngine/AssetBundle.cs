// Stand-in for the Unity engine: asset bundles, each a zip archive of asset files.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// A bundle of assets; an entry of the archive is an asset, named by its asset name with its
	/// file ending (Inventory/INV_outer_folder_ItemArea.png).
	/// </summary>
	public class AssetBundle : Object
	{
		private readonly Dictionary<string, string> fileNames = new Dictionary<string, string>();

		private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		private readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal AssetBundle(byte[] data)
		{
			using (ZipArchive archive = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
			{
				foreach (ZipArchiveEntry entry in archive.Entries)
				{
					string name = Path.ChangeExtension(entry.FullName, null);
					MemoryStream content = new MemoryStream();
					using (Stream stream = entry.Open())
					{
						stream.CopyTo(content);
					}
					fileNames[name] = entry.Name;
					files[name] = content.ToArray();
				}
			}
		}

		public bool Contains(string name)
		{
			return files.ContainsKey(name);
		}

		/// <summary>
		/// The asset with the name, made once; null when the bundle has none.
		/// </summary>
		public Object Load(string name)
		{
			Object asset;
			if (!loaded.TryGetValue(name, out asset) && files.ContainsKey(name))
			{
				asset = AssetFile.Read(fileNames[name], files[name]);
				loaded[name] = asset;
			}
			return asset;
		}

		/// <summary>
		/// Frees the bundle's data; true also destroys the assets loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (Object asset in loaded.Values)
				{
					DestroyImmediate(asset);
				}
			}
			loaded.Clear();
			files.Clear();
			fileNames.Clear();
		}
	}
}
