using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the scene history that SceneSystem keeps.
	/// </summary>
	public class SceneHistoryTest : MynosTestCase
	{
		/// <summary>
		/// Tests replaying a scene's history on entering it again, ResetScene and StartNewGame.
		/// </summary>
		[UnitTest()]
		public void TestReplayResetAndNewGame()
		{
			GameObject entityObject = new GameObject("Entity");
			entityObject.AddComponent<EntityComponent>().Id = 33;
			Game.EntitySystem.FindComponents();
			SceneSystem sceneSystem = Game.GetComponent<SceneSystem>();
			string scene = sceneSystem.CurrentScene;
			Assert.True(sceneSystem.SceneVisited(scene));
			
			// Moved and hidden in the scene, shown again as a new load of the scene would have it:
			// the history hides it again.
			Game.EventManager.QueueEvent(MynosActionType.MoveTo, new IntVector3FData(33, new Vector3F(1f, 0f, 0f)));
			Game.EventManager.QueueEvent(MynosActionType.DeactivateEntity, 33);
			Game.EventManager.ProcessEvents();
			entityObject.SetActive(true);
			sceneSystem.OnLevelWasLoaded(0);
			Game.EventManager.ProcessEvents();
			Assert.False(entityObject.activeSelf);
			
			Game.EventManager.QueueEvent(MynosActionType.ResetScene, string.Empty);
			Game.EventManager.ProcessEvents();
			Assert.False(sceneSystem.SceneVisited(scene));
			
			bool started = false;
			Game.EventManager.RegisterListener(MynosEventType.NewGameStarted, e => started = true);
			sceneSystem.ActionHistory.AddScene(scene);
			Game.EventManager.QueueEvent(MynosActionType.StartNewGame, null);
			Game.EventManager.ProcessEvents();
			Assert.True(started);
			Assert.Equal(0, sceneSystem.VisitedScenes);
			GameObject.DestroyImmediate(entityObject);
		}
	}
}
