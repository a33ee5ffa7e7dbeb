namespace Zallelia.Mynos
{
	/// <summary>
	/// The system that holds the game's settings: the defaults and the ones saved by name.
	/// </summary>
	public interface ISettingsSystem
	{
		/// <summary>
		/// The settings saved under the name, or null when there are none.
		/// </summary>
		T GetUserSettings<T>(string name) where T : class;

		/// <summary>
		/// The game's default settings.
		/// </summary>
		MynosGameSettings GetDefaultSettings();
	}
}
