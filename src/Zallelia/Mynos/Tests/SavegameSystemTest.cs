using System.IO;
using SharpUnit;
using Zallelia.Mynos.Systems.Scene;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for SavegameSystem.
	/// </summary>
	public class SavegameSystemTest : MynosTestCase
	{
		/// <summary>
		/// Tests that a savegame is written encrypted, restores the variables and the scene history,
		/// and is deleted.
		/// </summary>
		[UnitTest()]
		public void TestSaveLoadAndDelete()
		{
			SceneSystem scenes = Game.SystemManager.GetSystemDerivedFrom<SceneSystem>();
			MynosEvent hide = new MynosEvent(MynosActionType.DeactivateEntity, 7);
			scenes.ActionHistory.AddAction(scenes.CurrentScene, hide);
			Game.VariableSystem.SetIntValue("Coins", 3);
			Game.EventManager.QueueEvent(MynosActionType.SaveGame, "SavegameTest");
			Game.EventManager.ProcessEvents();

			string path = SavegameSystem.PathToSavegames + "SavegameTest.xml";
			Assert.True(File.Exists(path));
			Assert.False(File.ReadAllText(path).Contains("Coins"));

			// What happens after the save is undone by the load.
			Game.VariableSystem.SetIntValue("Coins", 5);
			Game.VariableSystem.SetBoolValue("Later", true);
			scenes.ActionHistory = new ActionHistory();
			Game.EventManager.QueueEvent(MynosActionType.LoadGame, "SavegameTest");
			Game.EventManager.ProcessEvents();
			Assert.Equal(3, Game.VariableSystem.GetIntValue("Coins"));
			Assert.False(Game.VariableSystem.GetBoolValue("Later"));
			bool replayed = false;
			foreach (MynosEvent e in scenes.ActionHistory.SceneActions(scenes.CurrentScene))
			{
				replayed |= e.Equals(hide);
			}
			Assert.True(replayed);

			Game.EventManager.QueueEvent(MynosActionType.DeleteSavegame, "SavegameTest");
			Game.EventManager.ProcessEvents();
			Assert.False(File.Exists(path));
		}
	}
}
