using System.Collections.Generic;
using UnityEngine;
using Zallelia.Mynos.Systems;
using Zallelia.Mynos.Systems.Defaults;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The game: the component on the game's object that holds the event and system managers, sets
	/// up its systems, and each frame processes the events and then, unless paused, updates the
	/// systems.
	/// </summary>
	public class MynosGame : MonoBehaviour, IGame
	{
		private EventManager eventManager;

		private SystemManager systemManager;

		/// <summary>
		/// The game's event manager.
		/// </summary>
		public EventManager EventManager
		{
			get { return eventManager; }
		}

		/// <summary>
		/// The game's system manager.
		/// </summary>
		public SystemManager SystemManager
		{
			get { return systemManager; }
		}

		/// <summary>
		/// The entity system.
		/// </summary>
		public EntitySystem EntitySystem { get; private set; }

		/// <summary>
		/// The variable system.
		/// </summary>
		public VariableSystem VariableSystem { get; private set; }

		/// <summary>
		/// The log system.
		/// </summary>
		public LogSystem LogSystem { get; private set; }

		/// <summary>
		/// Whether play is paused: events are still processed, but the systems are not updated.
		/// </summary>
		public bool Pause { get; private set; }

		/// <summary>
		/// The language of the texts.
		/// </summary>
		public string SelectedLanguage { get; set; }

		/// <summary>
		/// The language of the voices.
		/// </summary>
		public string VoiceLanguage { get; set; }

		/// <summary>
		/// The texture shown while a scene loads.
		/// </summary>
		public Texture LoadingScreenTexture { get; set; }

		/// <summary>
		/// The texture that fades cover the screen with; null for black.
		/// </summary>
		public Texture FadingTexture { get; set; }

		/// <summary>
		/// Whether a click may reach a hotspot behind another object.
		/// </summary>
		public bool CheckHotspotsBehindObjects { get; set; }

		/// <summary>
		/// Whether hotspots take a primary and a secondary click.
		/// </summary>
		public bool UseTwoClickCursor { get; set; }

		/// <summary>
		/// Makes the managers, adds the default systems the object lacks, takes in the other
		/// systems on the object and sets them all up, the defaults first.
		/// </summary>
		public void Awake()
		{
			eventManager = new EventManager();
			systemManager = new SystemManager();

			List<MynosSystem> systems = new List<MynosSystem>();
			AddDefaultSystems(systems);
			foreach (MynosSystem system in GetComponents<MynosSystem>())
			{
				if (!systems.Contains(system))
				{
					systems.Add(system);
				}
			}

			EntitySystem = GetComponent<EntitySystem>();
			VariableSystem = GetComponent<VariableSystem>();
			LogSystem = GetComponent<LogSystem>();

			eventManager.RegisterListener(MynosActionType.PauseGame, OnPauseGame);
			eventManager.RegisterListener(MynosActionType.PauseGameStart, OnPauseGameStart);
			eventManager.RegisterListener(MynosActionType.QuitGame, OnQuitGame);

			foreach (MynosSystem system in systems)
			{
				systemManager.AddSystem(system);
			}
			foreach (MynosSystem system in systems)
			{
				system.InitSystem(this);
			}

			eventManager.QueueEvent(MynosEventType.GameInitializing, null, "MynosGame.Awake");
		}

		/// <summary>
		/// Queues GameStarted.
		/// </summary>
		public void Start()
		{
			eventManager.QueueEvent(MynosEventType.GameStarted, null, "MynosGame.Start");
		}

		/// <summary>
		/// Processes the events, then updates every system unless paused.
		/// </summary>
		public void Update()
		{
			eventManager.ProcessEvents(Time.deltaTime, Pause);
			if (!Pause)
			{
				systemManager.IterateSystems<ISystem>(system => system.UpdateSystem(Time.deltaTime));
			}
		}

		/// <summary>
		/// Adds a system of type T to the game's object, and adds it to the game and sets it up.
		/// </summary>
		public T AddMynosSystem<T>() where T : MynosSystem
		{
			T system = gameObject.AddComponent<T>();
			systemManager.AddSystem(system);
			system.InitSystem(this);
			return system;
		}

		/// <summary>
		/// Whether the selected language is the one the texts are written in.
		/// </summary>
		public bool EqualLanguage()
		{
			// The texts are written in the default settings' language.
			return SelectedLanguage == systemManager.GetSystemDerivedFrom<ISettingsSystem>().GetDefaultSettings().Language;
		}

		/// <summary>
		/// The message of the text with the id in the selected language.
		/// </summary>
		public string LanguageMessage(int id)
		{
			// A language's messages are the "id=message" lines of Languages/<language>.txt.
			string prefix = id + "=";
			foreach (string line in System.IO.File.ReadAllLines(Application.dataPath + "/Languages/" + SelectedLanguage + ".txt"))
			{
				if (line.StartsWith(prefix))
				{
					return line.Substring(prefix.Length);
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// The systems every game has, in the order they are set up: each entry names the kind of
		/// system looked for on the object and the system added when there is none of that kind.
		/// </summary>
		private void AddDefaultSystems(List<MynosSystem> systems)
		{
			systems.Add(DefaultSystem<EntitySystem, EntitySystem>());
			systems.Add(DefaultSystem<VariableSystem, VariableSystem>());
			systems.Add(DefaultSystem<LogSystem, LogSystem>());
			systems.Add(DefaultSystem<ISettingsSystem, SettingsSystem>());
			systems.Add(DefaultSystem<TimerSystem, TimerSystem>());
			systems.Add(DefaultSystem<PositionSystem, PositionSystem>());
			systems.Add(DefaultSystem<LightSystem, LightSystem>());
			systems.Add(DefaultSystem<InventorySystem, InventorySystem>());
			systems.Add(DefaultSystem<DialogueSystem, DialogueSystem>());
			systems.Add(DefaultSystem<CharacterSystem, CharacterSystem>());
			systems.Add(DefaultSystem<AnimationSystem, AnimationSystem>());
			systems.Add(DefaultSystem<SceneSystem, SceneSystem>());
			systems.Add(DefaultSystem<IAssetSystem, AssetBundleSystem>());
			systems.Add(DefaultSystem<IMovementSystem, MovementBasicSystem>());
			systems.Add(DefaultSystem<HotspotSystem, HotspotSystem>());
			systems.Add(DefaultSystem<LocalItemInteractionSystem, LocalItemInteractionSystem>());
			systems.Add(DefaultSystem<EffectSkipSystem, EffectSkipSystem>());
			systems.Add(DefaultSystem<SavegameSystem, SavegameSystem>());
			systems.Add(DefaultSystem<ScreenshotSystem, ScreenshotSystem>());
			systems.Add(DefaultSystem<FadeSystem, FadeSystem>());
			systems.Add(DefaultSystem<MenuSystem, MenuSystem>());
		}

		/// <summary>
		/// The object's system of the kind TKind, or a TSystem added to the object when it has none.
		/// </summary>
		private MynosSystem DefaultSystem<TKind, TSystem>() where TSystem : MynosSystem
		{
			MynosSystem system = GetComponent(typeof(TKind)) as MynosSystem;
			if (system == null)
			{
				system = gameObject.AddComponent<TSystem>();
			}
			return system;
		}

		private void OnPauseGame(MynosEvent e)
		{
			PauseGame((bool)e.EventData);
		}

		private void OnPauseGameStart(MynosEvent e)
		{
			PauseGame(true);
		}

		private void OnQuitGame(MynosEvent e)
		{
			Application.Quit();
		}

		/// <summary>
		/// Sets Pause and queues GamePaused or GameResumed.
		/// </summary>
		private void PauseGame(bool pause)
		{
			Pause = pause;
			if (pause)
			{
				eventManager.QueueEvent(MynosEventType.GamePaused, null, "MynosGame.PauseGame");
			}
			else
			{
				eventManager.QueueEvent(MynosEventType.GameResumed, null, "MynosGame.PauseGame");
			}
		}
	}
}
