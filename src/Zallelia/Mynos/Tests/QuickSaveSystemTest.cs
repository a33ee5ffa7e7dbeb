using System.IO;
using SharpUnit;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for QuickSaveSystem.
	/// </summary>
	public class QuickSaveSystemTest : PlayerGameTestCase
	{
		/// <summary>
		/// Tests that QuickLoad does nothing before a QuickSave and loads the quick save after it.
		/// </summary>
		[UnitTest()]
		public void TestQuickSaveAndLoad()
		{
			Game.EventManager.QueueEvent(MynosActionType.QuickLoad, null);
			Game.EventManager.ProcessEvents();
			Assert.False(Events.Exists(e => e.IsActionOfType(MynosActionType.LoadGame)));

			Game.EventManager.QueueEvent(MynosActionType.QuickSave, null);
			Game.EventManager.ProcessEvents();
			MynosEvent save = Events.Find(e => e.IsActionOfType(MynosActionType.SaveGame));
			Assert.True(File.Exists(SavegameSystem.PathToSavegames + save.EventData + ".xml"));

			Game.EventManager.QueueEvent(MynosActionType.QuickLoad, null);
			Game.EventManager.ProcessEvents();
			Assert.True(Handled(MynosActionType.LoadGame, save.EventData));
		}
	}
}
