using System.Collections.Generic;
using System.IO;
using SharpUnit;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for ScreenshotSystem.
	/// </summary>
	public class ScreenshotSystemTest : MynosTestCase
	{
		/// <summary>
		/// Tests taking screenshots by bare name, by path and by date, and deleting them by name
		/// and with their savegame.
		/// </summary>
		[UnitTest()]
		public void TestTakeAndDeleteScreenshots()
		{
			List<object> taken = new List<object>();
			Game.EventManager.RegisterListener(MynosEventType.ScreenshotTaken, e => taken.Add(e.EventData));
			string shot = ScreenshotSystem.ScreenshotPath + "shot.png";
			string savegameShot = SavegameSystem.PathToSavegames + "ScreenshotTest.png";
			Game.EventManager.QueueEvent(MynosActionType.TakeScreenshot, "shot");
			Game.EventManager.QueueEvent(MynosActionType.TakeScreenshot, SavegameSystem.PathToSavegames + "ScreenshotTest");
			Game.EventManager.QueueEvent(MynosActionType.TakeScreenshotByDate, null);
			Game.EventManager.ProcessEvents();
			Assert.Equal(3, taken.Count);
			Assert.True(taken.Contains(shot));
			Assert.True(taken.Contains(savegameShot));
			Assert.True(File.Exists((string)taken[2]));

			Game.EventManager.QueueEvent(MynosActionType.DeleteScreenshot, "shot");
			Game.EventManager.QueueEvent(MynosActionType.DeleteSavegame, "ScreenshotTest");
			Game.EventManager.ProcessEvents();
			Assert.False(File.Exists(shot));
			Assert.False(File.Exists(savegameShot));
		}
	}
}
