/*
 * Tracks which level is current and keeps a per-scene history of events raised while playing, so a
 * revisited scene or a loaded savegame can replay them. InitSystem registers the listeners and
 * seeds the history with the level already loaded. A ChangeScene action reaches OnChangeScene,
 * which snapshots entity visibility and moved entities into the history and fires SceneEnded.
 * SceneAssetsLoaded then starts an asynchronous level load, and Unity's OnLevelWasLoaded picks up
 * the new level, creates or replays its history and sets countdowns. UpdateSystem works those
 * countdowns off over the next frames, while the savegame and new-game flags switch recording off.
 */
using System;
using System.Collections.Generic;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;
using Zallelia.Mynos.Math;
using Zallelia.Mynos.Systems.Scene;
using Zallelia.Mynos.Triggers;
using UnityEngine;

public class SceneSystem: MynosSystem
{
	public SceneSystem()
	: base()
	{
	}
	
	public string CurrentScene
	{
		get { return currentScene; }
		
		private set
		{
			currentScene = value;
		}
	}
	
	/// <summary>
	/// Delegates to the history, so it changes whenever ActionHistory is replaced, as
	/// OnStartNewGame does.
	/// </summary>
	public int VisitedScenes
	{
		get { return actionHistory.SceneCount; }
	}
	
	public ActionHistory ActionHistory
	{
		get { return actionHistory; }
		set { actionHistory = value; }
	}
	
	/// <summary>
	/// Besides the typed listeners, a catch-all listener feeds every event into the current scene's
	/// history. The starting level is added to the history here, so it counts as visited before any
	/// scene change.
	/// </summary>
	public override void InitSystem(IGame game)
	{
		base.InitSystem(game);
		
		game.EventManager.RegisterListener(MynosActionType.ChangeScene, OnChangeScene);
		game.EventManager.RegisterListener(MynosEventType.SceneAssetsLoaded, OnSceneAssetsLoaded);
		game.EventManager.RegisterListener(MynosActionType.LoadGame, OnLoadGame);
		game.EventManager.RegisterListener(MynosActionType.StartNewGame, OnStartNewGame);
		game.EventManager.RegisterListener(MynosActionType.ResetScene, OnResetScene);
		game.EventManager.RegisterListener(OnEvent);
		
		CurrentScene = Application.loadedLevelName;
		
		actionHistory.AddScene(CurrentScene);
		
		// VariableSystem can be absent at init time, so the reserved CurrentScene variable is only
		// written when it exists.
		if(Game.VariableSystem != null)
			Game.VariableSystem.SetStringValue(ReservedVariable.CurrentScene.ToString(), CurrentScene);
	}
	
	public override void UpdateSystem(float dt)
	{
		base.UpdateSystem(dt);
		
		// Each counter is armed in OnLevelWasLoaded and drops by one per update, and its action
		// runs on the update where it reaches zero. With counterToResetFilter = 1, the filter is
		// cleared on the first update after the load.
		if(counterToResetFilter > 0)
		{
			counterToResetFilter--;
			if (isLoadingSavegame && counterToResetFilter == 0)
			{
				// Clearing isLoadingSavegame here, not on load, keeps OnEvent recording and
				// OnChangeScene snapshotting off until the savegame's OnLoad scripts have had
				// their filtered update.
				StatementExecutor.SetFilter(null);
				isLoadingSavegame = false;
			}
		}
		
		if(counterToLoadSceneHistory > 0)
		{
			counterToLoadSceneHistory--;
			if (counterToLoadSceneHistory == 0)
				LoadSceneHistory(Application.loadedLevelName);
		}
		
		// SceneChanged is queued two updates after a level load so components have been refreshed
		// first.
		if(counterToApplySceneChange > 0)
		{
			counterToApplySceneChange--;
			if (counterToApplySceneChange == 0)
				Game.EventManager.QueueEvent(MynosEventType.SceneChanged, currentScene, "SceneSystem.UpdateSystem");
		}
	}
	
	public bool SceneVisited(string scene)
	{
		if (scene == null)
			throw new ArgumentNullException("scene", "Passed scene name must not be null.");
		
		return actionHistory.HasScene(scene);
	}
	
	/// <summary>
	/// Writes an Activate or Deactivate action for every resolvable entity without a menu or
	/// inventory mediator, based on activeSelf. It then writes a SetPosition and a SetRotation
	/// action for each entity the movement system reports as moved. All of them go into the current
	/// scene's history, and SceneHistory.Add keeps only the latest per entity.
	/// </summary>
	public void SaveMovedCharacterPositions()
	{
		//######### player visibility ######### //
		foreach (var id in Game.EntitySystem.EntityIds)
		{
			var entity = Game.EntitySystem.GetEntity(id);
			if (entity != null && entity.GetComponent<MenuMediator>() == null && entity.GetComponent<InventoryMediator>() == null)
			{
				MynosActionType action =  MynosActionType.ActivateEntity;
				if (!entity.activeSelf)
				{
					action = MynosActionType.DeactivateEntity;
				}
				MynosEvent e = new MynosEvent(action, id);
				e.EventSource = "SceneSystem.SaveMovedCharacterPositions";
				ActionHistory.AddAction(CurrentScene, e);
				Debug.Log(e.ToString());
			}
		}
				
		//######### moved players ######### //
		List<int> movedEntities = Game.SystemManager.GetSystemDerivedFrom<IMovementSystem>().MovedEntities();
		Debug.Log("Moced entity count: " + movedEntities.Count);
		foreach (var entityId in movedEntities)
		{
			Debug.LogWarning("Moved entity: " + entityId);
			GameObject entity = Game.EntitySystem.GetEntity(entityId);
			if (entity == null)
			{
				continue;
			}
			// The stored id comes from the entity's EntityComponent rather than the loop id, so
			// that component must be present on every moved entity.
			int id = entity.GetComponent<EntityComponent>().EntityId;
			var pos = entity.transform.position;
			var rot = entity.transform.rotation.eulerAngles;
			var corrector = entity.GetComponent<InScene3DPropCorrection>();
			// While an enabled InScene3DPropCorrection is attached, the corrector's base position
			// is stored instead of the transform's current position. Rotation always comes from
			// the transform.
			if (corrector != null && corrector.enabled) {
				pos = corrector.GetBasePosition();
			}
			var posData = new IntVector3FData();
			posData.Int = id;
			posData.Vector3F = new Vector3F(pos.x, pos.y, pos.z);
			var positionEvent = new MynosEvent(MynosActionType.SetPosition, posData);
			positionEvent.EventSource = "SceneSystem.SaveMovedCharacterPositions";
			ActionHistory.AddAction(CurrentScene, positionEvent);
			Debug.Log(positionEvent.ToString());
			var rotData = new IntVector3FData();
			rotData.Int = id;
			rotData.Vector3F = new Vector3F(rot.x, rot.y, rot.z);
			var rotationEvent = new MynosEvent(MynosActionType.SetRotation, rotData);
			rotationEvent.EventSource = "SceneSystem.SaveMovedCharacterPositions";
			ActionHistory.AddAction(CurrentScene, rotationEvent);
			Debug.Log(rotationEvent.ToString());
		}
	}
		
	#region Events and messages
	public void OnLevelWasLoaded (int level)
	{
		// Clearing this flag lets OnEvent start recording once the first level of a new game has
		// arrived.
		isStartingNewGame = false;
		
		string scene = Application.loadedLevelName;
		
		// Query the visited state of the new scene before changing the currentScene member variable!
		bool sceneVisited = SceneVisited(scene);
				
		CurrentScene = scene;
		if(Game != null)
		{
			Game.EventManager.FireImmediately(MynosActionType.ResetIsInLoadingProcess, null, "SceneSystem.OnLevelWasLoaded");
			
			var setStringData = new SetStringActionData();
			setStringData.VariableName = ReservedVariable.CurrentScene.ToString();
			setStringData.VariableValue = CurrentScene;
			
			Game.EventManager.QueueEvent(MynosActionType.SetString, setStringData, "SceneSystem.OnLevelWasLoaded");

			// ScriptOnLoadDone is set to true during a savegame load. Otherwise it is reset to
			// false only if it is currently true, so a false value is left alone.
			if (isLoadingSavegame || Game.VariableSystem.GetBoolValue(ReservedVariable.ScriptOnLoadDone.ToString()))
			{
				var setBoolData = new SetBoolActionData();
				setBoolData.VariableName = ReservedVariable.ScriptOnLoadDone.ToString ();
				setBoolData.VariableValue = isLoadingSavegame;
				
				Game.EventManager.QueueEvent(MynosActionType.SetBool, setBoolData, "SceneSystem.OnLevelWasLoaded");
			}
		}
		
		// When we are loading a savegame, the scene history must not be populated at this point;
		// it will be deserialized from the savegame and invoked in a later update cycle!
		
		// Scene scripts must run in the correct order (OnLoad before OnVisited)!
		if (isLoadingSavegame)
		{
			// The filter is applied before FindComponents below, and counterToResetFilter = 1
			// removes it on the next update.
			StatementExecutor.SetFilter(new AlcatrazTriggerOnLoadFilter());
			counterToResetFilter = 1;
			
			var gotoEvent = new MynosEvent(MynosEventType.TaskGotoScene, scene);
			gotoEvent.EventSource = "SceneSystem.OnLevelWasLoaded (loading)";
			Game.EventManager.QueueEvent(gotoEvent);
		}
		
		// Make sure entities are found after the filter has been set!
		Game.EntitySystem.FindComponents();

		// populate the scene history first so the new savegame won't contain new scene actions
		if (!sceneVisited)
		{
			Game.LogSystem.Info(string.Format("Setting up new scene history for {0}.", scene));
			actionHistory.AddScene(scene);
		}
		else
		{
			if (isLoadingSavegame)
			{
			    counterToLoadSceneHistory = 2;
			}
			else
			{
				LoadSceneHistory(scene);
			}
		}

		// Always start actions after game has started (LoadLevel reached)!
		if (!isLoadingSavegame && Game != null)
		{
			// When we load an empty scene, create its scene history instead of loading it from the file system!
			if (!sceneVisited)
			{
				Game.EventManager.QueueEvent(new MynosEvent(MynosEventType.CreateEmptySceneHistory, scene));
			}

			var gotoEvent = new MynosEvent(MynosEventType.TaskGotoScene, scene);
			gotoEvent.EventSource = "SceneSystem.OnLevelWasLoaded (normal)";
			Game.EventManager.QueueEvent(gotoEvent);
		}

		// Execute "OnScene" only after a few counter updates to make sure the components are updated!
		counterToApplySceneChange = 2;
	}

	/// <summary>
	/// Queues every stored action of the scene, then SavegameLoaded. SavegameLoaded is queued even
	/// when the scene has no history and even outside a savegame load.
	/// </summary>
	private void LoadSceneHistory(string scene)
	{
		Game.LogSystem.Info(string.Format("Processing scene history for {0}.", scene));
		if (actionHistory.HasScene(scene))
			foreach (MynosEvent action in actionHistory.SceneActions(scene))
			{
				// Overwrites EventSource on the stored event objects themselves.
				action.EventSource = "SceneSystem.LoadSceneHistory";
				Game.EventManager.QueueEvent(action);
			}
		
		Game.EventManager.QueueEvent(MynosEventType.SavegameLoaded, null, "SceneSystem.LoadSceneHistory");
	}
	#endregion
	
	#region private members
	private string currentScene;
	private bool isLoadingSavegame;
	private bool isStartingNewGame;
	private bool isResettingScene;

	private int counterToResetFilter = 0;
	private int counterToLoadSceneHistory = 0;
	private int counterToApplySceneChange = 0;
	
	private ActionHistory actionHistory = new ActionHistory();
	private GUITexture loadingScreenGUITexture;
	#endregion
	
	#region private methods
	/// <summary>
	/// When a reset is pending, the snapshot is skipped and the flag is consumed. A savegame load
	/// or new game also suppresses it. SceneEnded is fired immediately, so its listeners run before
	/// the level load starts.
	/// </summary>
	private void OnChangeScene(MynosEvent e)
	{
		// let scene cleanup itself
		if (!isResettingScene)
		{
			if (!(isLoadingSavegame || isStartingNewGame))
			{
				SaveMovedCharacterPositions();
			}
		}
		else
			isResettingScene = false;
		
		Game.EventManager.FireImmediately(MynosEventType.SceneEnded, null, "SceneSystem.ChangeScene");
	}
	
	private void OnSceneAssetsLoaded(MynosEvent e)
	{
		// EventData must be the scene name as a string.
		ChangeScene((string) e.EventData);
	}
	
	private void OnLoadGame(MynosEvent e)
	{
		isLoadingSavegame = true;
	}
	
	private void OnStartNewGame(MynosEvent e)
	{
		isStartingNewGame = true;
		// Discards every visited scene, so the next OnLevelWasLoaded treats each level as a first
		// visit.
		ActionHistory = new ActionHistory();
		
		Game.EventManager.QueueEvent(MynosEventType.NewGameStarted, null);
	}
	
	/// <summary>
	/// EventData must be a non-null string, and an empty string means the current scene. Resetting
	/// "Cell" while in "Yard" only drops Cell's stored history. Resetting "Yard" also reloads it
	/// through ChangeScene, with the snapshot skipped so the cleared history stays empty.
	/// </summary>
	private void OnResetScene(MynosEvent e)
	{
		var scene = (string) e.EventData;
		if (scene.Equals(string.Empty))
			scene = currentScene;
		
		if (actionHistory.SerializedActionHistory.ContainsKey(scene))
			actionHistory.SerializedActionHistory.Remove(scene);
		
		if (scene.Equals(currentScene))
		{
			isResettingScene = true;
			Game.EventManager.QueueEvent(MynosActionType.ChangeScene, currentScene);
		}
	}
	
	private void OnEvent(MynosEvent e)
	{
		if(!(isLoadingSavegame || isStartingNewGame))
			actionHistory.AddAction(currentScene, e);
	}

	/// <summary>
	/// Starts an asynchronous load. Its completion arrives through Unity's OnLevelWasLoaded
	/// message.
	/// </summary>
	private void ChangeScene (string scene)
	{
		if (scene == null)
			throw new ArgumentNullException("scene", "Passed scene name must not be null.");
		
		Application.LoadLevelAsync(scene);
	}
	
	/// <summary>
	/// Creates the GUITexture on this object once, and only if the game provides a loading texture.
	/// The transform is moved to (0.5, 0.5), the screen centre in viewport terms.
	/// </summary>
	private void ShowLoadingScreen()
	{
		if(loadingScreenGUITexture == null)
		{
			if (Game.LoadingScreenTexture == null)
				return;
			
			loadingScreenGUITexture = gameObject.AddComponent<GUITexture>();
			loadingScreenGUITexture.texture = Game.LoadingScreenTexture;
			transform.position = new UnityEngine.Vector3(0.5f, 0.5f, 0f);
		}
		
		loadingScreenGUITexture.enabled = true;
	}
	
	private void HideLoadingScreen()
	{
		if(loadingScreenGUITexture != null)
			loadingScreenGUITexture.enabled = false;
	}
	#endregion
}
