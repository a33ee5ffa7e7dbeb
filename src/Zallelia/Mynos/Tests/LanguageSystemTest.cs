using SharpUnit;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the LanguageSystem that the player puts on GamePrefab.
	/// </summary>
	public class LanguageSystemTest : PlayerGameTestCase
	{
		/// <summary>
		/// SetLanguage and SetVoiceLanguage change the game's languages and queue their events.
		/// </summary>
		[UnitTest()]
		public void TestSetLanguages()
		{
			string written = Game.SelectedLanguage;
			Assert.True(Game.EqualLanguage());
			Game.EventManager.QueueEvent(MynosActionType.SetLanguage, "DE");
			Game.EventManager.QueueEvent(MynosActionType.SetVoiceLanguage, "DE");
			Game.EventManager.ProcessEvents();
			Assert.Equal("DE", Game.SelectedLanguage);
			Assert.Equal("DE", Game.VoiceLanguage);
			Assert.True(Handled(MynosEventType.LanguageChanged, "DE"));
			Assert.True(Handled(MynosEventType.VoiceLanguageChanged, "DE"));
			Assert.False(Game.EqualLanguage());
			Game.EventManager.QueueEvent(MynosActionType.SetLanguage, written);
			Game.EventManager.ProcessEvents();
			Assert.True(Game.EqualLanguage());
		}
	}
}
