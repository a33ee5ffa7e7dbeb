using Zallelia.Mynos.Collections;
using Zallelia.Mynos.Systems.Scene;

/// <summary>
/// The state a savegame file holds: the current scene, the scene histories and the variables.
/// </summary>
public class Savegame
{
	/// <summary>
	/// The scene the game was in.
	/// </summary>
	public string Scene { get; set; }

	/// <summary>
	/// What happened in each visited scene.
	/// </summary>
	public ActionHistory ActionHistory { get; set; }

	/// <summary>
	/// The bool variables by name.
	/// </summary>
	public SerializableDictionary<string, bool> BoolVariables { get; set; }

	/// <summary>
	/// The int variables by name.
	/// </summary>
	public SerializableDictionary<string, int> IntVariables { get; set; }

	/// <summary>
	/// The string variables by name.
	/// </summary>
	public SerializableDictionary<string, string> StringVariables { get; set; }
}
