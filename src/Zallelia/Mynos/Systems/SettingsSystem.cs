using System.IO;
using UnityEngine;
using Zallelia.Mynos.Util;

namespace Zallelia.Mynos.Systems
{
	/// <summary>
	/// Holds the game's settings: the defaults from Configs/Settings.myn under the data path, and
	/// the settings saved by name as plain XML files (name.myn) under the persistent data path.
	/// </summary>
	public class SettingsSystem : MynosSystem, ISettingsSystem
	{
		private MynosGameSettings defaultSettings;

		/// <summary>
		/// Reads the default settings.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);
			defaultSettings = XmlPersistence.ReadXmlFromFile<MynosGameSettings>(Application.dataPath + "/Configs/Settings.myn", true);
		}

		/// <summary>
		/// The settings saved under the name, or null when there is no such file.
		/// </summary>
		public T GetUserSettings<T>(string name) where T : class
		{
			string path = Path.Combine(Application.persistentDataPath, name + ".myn");
			if (!File.Exists(path))
			{
				return null;
			}
			return XmlPersistence.ReadXmlFromFile<T>(path, true);
		}

		/// <summary>
		/// The game's default settings.
		/// </summary>
		public MynosGameSettings GetDefaultSettings()
		{
			return defaultSettings;
		}
	}
}
