using System.Xml.Serialization;
using Zallelia.Mynos.Collections;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The player's settings: languages, volumes, screen, graphics and mouse.
	/// </summary>
	[XmlRoot(Namespace = "http://www.gamestudio.example/mynos")]
	public class MynosGameSettings
	{
		/// <summary>
		/// Starts with an empty table of voice levels.
		/// </summary>
		public MynosGameSettings()
		{
			MasterVoiceAudioLevel = new SerializableDictionary<string, float>();
		}

		public string Language { get; set; }

		public string VoiceLanguage { get; set; }

		public float VolumeOverall { get; set; }

		public float VolumeEffect { get; set; }

		public float VolumeVoice { get; set; }

		public float VolumeMusic { get; set; }

		public float VolumeVideo { get; set; }

		public int XResolution { get; set; }

		public int YResolution { get; set; }

		public int Refreshrate { get; set; }

		public bool Fullscreen { get; set; }

		public bool VSyncEnabled { get; set; }

		public int AntiAliasing { get; set; }

		public int QualitySetting { get; set; }

		public bool InvertMouseButtons { get; set; }

		/// <summary>
		/// The level of the voices of each voice language, by its lower-case name.
		/// </summary>
		public SerializableDictionary<string, float> MasterVoiceAudioLevel { get; set; }

		public bool GetFullscreen()
		{
			return Fullscreen;
		}

		public bool GetVSyncEnabled()
		{
			return VSyncEnabled;
		}

		public bool GetInvertMouseButtons()
		{
			return InvertMouseButtons;
		}
	}
}
