// The start program: does the host's part of Unity's player and no more.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Zallelia.Mynos;

/// <summary>
/// Starts the game (no argument, or "frames N" to stop after N frames) or runs the unit tests
/// ("test").
/// </summary>
public static class Program
{
	private const float FrameTime = 1f / 60f;

	public static int Main(string[] args)
	{
		string checkout = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(checkout, "Mynos.csproj")))
		{
			checkout = Path.GetDirectoryName(checkout.TrimEnd(Path.DirectorySeparatorChar));
		}
		Application.dataPath = Path.Combine(checkout, "Assets");
		Host.ScenesInBuild.Add("UnitTestScene2");
		Host.ScenesInBuild.Add("NavigationTestScene");
		Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Mynos");
		int frames = args.Length > 1 && args[0] == "frames" ? int.Parse(args[1]) : int.MaxValue;
		StartGame();
		for (int frame = 0; frame < frames && !Application.isQuitting; frame++)
		{
			Host.RunFrame(FrameTime);
			Thread.Sleep((int)(FrameTime * 1000));
		}
		return 0;
	}

	/// <summary>
	/// The scene the game starts in: the main camera and GamePrefab with MynosGame and the game's
	/// systems, added while the object is inactive so that MynosGame wakes up with them there.
	/// </summary>
	private static void StartGame()
	{
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		GameObject gamePrefab = new GameObject("GamePrefab");
		gamePrefab.SetActive(false);
		// The game's systems; MynosGame adds its defaults beside them.
		gamePrefab.AddComponent<MynosGame>();
		gamePrefab.SetActive(true);
	}
}
