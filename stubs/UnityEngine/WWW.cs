// Stand-in for the Unity engine: a download, here only of local files, done when made.
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Reads a file:// URL; Unity's form file://./ followed by an absolute path names that path.
	/// </summary>
	public class WWW : AsyncOperation, System.IDisposable
	{
		private byte[] data;

		private AssetBundle bundle;

		public WWW(string url)
		{
			string path = url.Substring("file://".Length);
			if (path.StartsWith("./") && Path.IsPathRooted(path.Substring(2)))
			{
				path = path.Substring(2);
			}
			if (File.Exists(path))
			{
				data = File.ReadAllBytes(path);
			}
			else
			{
				error = "Couldn't open file " + path;
			}
			isDone = true;
		}

		/// <summary>
		/// The error of the download; null when it succeeded.
		/// </summary>
		public string error { get; private set; }

		/// <summary>
		/// The bundle the downloaded file holds.
		/// </summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && data != null)
				{
					bundle = new AssetBundle(data);
				}
				return bundle;
			}
		}

		public void Dispose()
		{
			data = null;
		}
	}
}
