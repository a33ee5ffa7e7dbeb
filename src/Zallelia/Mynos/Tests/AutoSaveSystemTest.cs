using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for AutoSaveSystem.
	/// </summary>
	public class AutoSaveSystemTest : PlayerGameTestCase
	{
		/// <summary>
		/// Tests that ten minutes of unpaused time save the game with a screenshot and delete the
		/// previous auto save, and that paused time does not count.
		/// </summary>
		[UnitTest()]
		public void TestAutoSave()
		{
			PlayerPrefs.SetString("LastSavedAutoSaveName", "PreviousAutoSave");
			Game.EventManager.QueueEvent(MynosActionType.PauseGame, true);
			Host.RunFrame(400f);
			Host.RunFrame(400f);
			Assert.False(Events.Exists(e => e.IsActionOfType(MynosActionType.SaveGame)));

			Game.EventManager.QueueEvent(MynosActionType.PauseGame, false);
			Host.RunFrame(400f);
			Host.RunFrame(300f);
			Host.RunFrame(0.01f);
			Assert.True(Events.Exists(e => e.IsActionOfType(MynosActionType.SaveGame)));
			Assert.True(Events.Exists(e => e.EventType.Equals(MynosEventType.ScreenshotTaken)));
			Assert.True(Handled(MynosActionType.DeleteSavegame, "PreviousAutoSave"));
		}
	}
}
