// Stand-in for the Unity engine: the application's paths and level loading.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Paths, the loaded level and level loads; a load completes at the start of the next frame.
	/// </summary>
	public static class Application
	{
		private static string pendingLevel;

		private static AsyncOperation pendingOperation;

		public static string dataPath { get; set; }

		public static string persistentDataPath { get; set; }

		public static string loadedLevelName { get; private set; }

		public static int loadedLevel { get; private set; }

		public static bool isLoadingLevel
		{
			get { return pendingLevel != null; }
		}

		public static bool isQuitting { get; private set; }

		static Application()
		{
			dataPath = "Assets";
			persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Mynos");
			loadedLevelName = "";
		}

		public static void LoadLevel(string name)
		{
			LoadLevelAsync(name);
		}

		/// <summary>
		/// Asks for a level; a scene not in the build is an error and loads nothing. A later
		/// request replaces a pending one.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			if (!Host.ScenesInBuild.Contains(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				operation.isDone = true;
				return operation;
			}
			pendingLevel = name;
			pendingOperation = operation;
			return operation;
		}

		internal static void CompletePendingLoad()
		{
			if (pendingLevel == null)
			{
				return;
			}
			string name = pendingLevel;
			AsyncOperation operation = pendingOperation;
			pendingLevel = null;
			loadedLevelName = name;
			loadedLevel = Host.ScenesInBuild.IndexOf(name);
			operation.isDone = true;
			Host.LoadLevel(loadedLevel);
		}

		public static void Quit()
		{
			isQuitting = true;
		}

		/// <summary>
		/// Saves the screen as a PNG file; with nothing rendered, a black image of the screen's size.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			System.IO.File.WriteAllBytes(filename, BlankPng.Encode(Screen.width, Screen.height));
		}
	}
}
