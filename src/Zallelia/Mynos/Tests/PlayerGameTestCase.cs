using System.Collections.Generic;
using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// A test case with the main camera and GamePrefab built as the player builds it, with the language, graphics,
	/// sound, movement, idle animation, follower, input, auto save, quick save and objective systems, started and
	/// its start-up events handled.
	/// </summary>
	public class PlayerGameTestCase : TestCase
	{
		protected GameObject GamePrefab { get; private set; }

		private GameObject mainCamera;

		protected MynosGame Game { get; private set; }

		/// <summary>
		/// The events handled since the set up.
		/// </summary>
		protected List<MynosEvent> Events = new List<MynosEvent>();

		public override void SetUp()
		{
			base.SetUp();
			// A level load that an earlier test asked for (SceneSystemTest) ends with the next
			// frame, destroying the scene's objects, so it ends before GamePrefab is built.
			Host.RunFrame(0f);
			mainCamera = new GameObject("Main Camera", typeof(Camera));
			mainCamera.tag = "MainCamera";
			GamePrefab = new GameObject("GamePrefab");
			GamePrefab.SetActive(false);
			GamePrefab.AddComponent<LanguageSystem>();
			GamePrefab.AddComponent<GraphicsSystem>();
			GamePrefab.AddComponent<SoundSystem>();
			GamePrefab.AddComponent<MovementAlcatrazSystem>();
			GamePrefab.AddComponent<AnimationCheckingSystem>();
			GamePrefab.AddComponent<FollowerInteractSystem>();
			GamePrefab.AddComponent<InputSystem>();
			GamePrefab.AddComponent<AutoSaveSystem>();
			GamePrefab.AddComponent<QuickSaveSystem>();
			GamePrefab.AddComponent<InventoryOpenerSystem>();
			GamePrefab.AddComponent<IncomingItemVisualizationSystemC>();
			GamePrefab.AddComponent<ObjectiveSystem>();
			GamePrefab.AddComponent<ObjectiveViewSystem>();
			Game = GamePrefab.AddComponent<MynosGame>();
			// The prefab's voice language: the asset system names assets with it before LanguageSystem's
			// choice arrives.
			Game.VoiceLanguage = "EN";
			GamePrefab.SetActive(true);
			Host.RunFrame(0.01f);
			Events.Clear();
			Game.EventManager.RegisterListener(e => Events.Add(e));
		}

		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(GamePrefab);
			GameObject.DestroyImmediate(mainCamera);
		}

		/// <summary>
		/// Whether an event of the type with the data was handled.
		/// </summary>
		protected bool Handled(object eventType, object data)
		{
			return Events.Exists(e => e.EventType.Equals(eventType) && Equals(e.EventData, data));
		}
	}
}
