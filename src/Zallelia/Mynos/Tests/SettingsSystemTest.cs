using System.IO;
using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the settings system, a default of MynosGame.
	/// </summary>
	public class SettingsSystemTest : PlayerGameTestCase
	{
		private string persistentDataPath;

		/// <summary>
		/// Starts the game where no user settings are saved.
		/// </summary>
		public override void SetUp()
		{
			persistentDataPath = Application.persistentDataPath;
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			base.SetUp();
		}

		public override void TearDown()
		{
			base.TearDown();
			Application.persistentDataPath = persistentDataPath;
		}

		/// <summary>
		/// Without user settings the defaults set the volumes, languages, graphics and mouse buttons
		/// at start.
		/// </summary>
		[UnitTest()]
		public void TestDefaultsApplyAtStart()
		{
			ISettingsSystem settings = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>();
			Assert.Null(settings.GetUserSettings<MynosGameSettings>("User"));
			MynosGameSettings defaults = settings.GetDefaultSettings();
			SoundSystem sound = GamePrefab.GetComponent<SoundSystem>();
			Assert.Equal(defaults.VolumeOverall, sound.OverallVolume);
			Assert.Equal(defaults.VolumeMusic, sound.MusicVolume);
			Assert.Equal(defaults.VolumeVoice, sound.SpeechVolume);
			Assert.Equal(defaults.Language, Game.SelectedLanguage);
			Assert.Equal(defaults.VoiceLanguage, Game.VoiceLanguage);
			Assert.Equal(defaults.XResolution, Screen.width);
			Assert.Equal(defaults.GetFullscreen(), Screen.fullScreen);
			Assert.Equal(defaults.GetVSyncEnabled() ? 1 : 0, QualitySettings.vSyncCount);
			Assert.Equal(defaults.QualitySetting, GamePrefab.GetComponent<GraphicsSystem>().QualityLevel);
			Assert.Equal(defaults.AntiAliasing, QualitySettings.antiAliasing);
			Assert.Equal(defaults.GetInvertMouseButtons(), Game.AddMynosSystem<InputSystem>().ReverseMouseButtons);
		}
	}
}
