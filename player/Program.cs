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
		if (args.Length > 0 && args[0] == "test")
		{
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MynosTest-" + Guid.NewGuid().ToString("N"));
			return RunTests();
		}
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
		// GamePrefab lives through level loads; the game's systems, MynosGame adds its defaults
		// beside them.
		gamePrefab.AddComponent<DontDestroyComponent>();
		gamePrefab.AddComponent<LanguageSystem>();
		gamePrefab.AddComponent<GraphicsSystem>();
		gamePrefab.AddComponent<SoundSystem>();
		gamePrefab.AddComponent<MovementAlcatrazSystem>();
		gamePrefab.AddComponent<AnimationCheckingSystem>();
		gamePrefab.AddComponent<FollowerInteractSystem>();
		gamePrefab.AddComponent<InputSystem>();
		gamePrefab.AddComponent<AutoSaveSystem>();
		gamePrefab.AddComponent<QuickSaveSystem>();
		gamePrefab.AddComponent<InventoryOpenerSystem>();
		gamePrefab.AddComponent<IncomingItemVisualizationSystemC>();
		gamePrefab.AddComponent<ObjectiveSystem>();
		gamePrefab.AddComponent<ObjectiveViewSystem>();
		gamePrefab.AddComponent<MynosGame>().LoadingScreenTexture = Resources.Load("LoadingScreen") as Texture;
		// The prefab's voice language: the asset system names assets with it before LanguageSystem's
		// choice arrives.
		gamePrefab.GetComponent<MynosGame>().VoiceLanguage = "EN";
		gamePrefab.SetActive(true);
		// The game's menu: an entity, closed until MenuSystem opens it, that lives through level loads.
		GameObject menu = new GameObject("Menu", typeof(DontDestroyComponent), typeof(MenuMediator));
		gamePrefab.GetComponent<MynosGame>().EntitySystem.AddEntity(menu);
		gamePrefab.GetComponent<Zallelia.Mynos.Systems.Defaults.MenuSystem>().GuiId = menu.GetComponent<EntityComponent>().Id;
	}

	/// <summary>
	/// Runs MynosTestRunner: Start, RunAllTests, then frames until the level loads it asks for
	/// are over; prints each failure and the counts.
	/// </summary>
	private static int RunTests()
	{
		MynosTestRunner runner = new GameObject("MynosTestRunner").AddComponent<MynosTestRunner>();
		Host.RunFrame(FrameTime);
		runner.RunAllTests();
		for (int frame = 0; frame < 10 && Application.isLoadingLevel; frame++)
		{
			Host.RunFrame(FrameTime);
		}
		foreach (var failure in runner.LastResult.Failures)
		{
			Console.WriteLine("FAILED " + failure.Key + ": " + failure.Value);
		}
		Console.WriteLine(runner.LastResult.PassCount + " passed, " + runner.LastResult.FailCount + " failed");
		return runner.LastResult.FailCount == 0 ? 0 : 1;
	}
}
