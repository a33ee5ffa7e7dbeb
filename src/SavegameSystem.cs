using System.Collections.Generic;
using System.IO;
using Zallelia.Mynos;
using Zallelia.Mynos.Collections;
using Zallelia.Mynos.Util;
using UnityEngine;

/// <summary>
/// Saves the game's state to an encrypted XML file on SaveGame, restores it on LoadGame and
/// deletes it on DeleteSavegame; each takes the savegame's name without folder or file ending.
/// </summary>
public class SavegameSystem : MynosSystem
{
	/// <summary>
	/// The folder of the savegames, ending in a separator.
	/// </summary>
	public static string PathToSavegames
	{
		get { return Application.persistentDataPath + "/Savegames/"; }
	}

	public override void InitSystem(IGame game)
	{
		base.InitSystem(game);

		Game.EventManager.RegisterListener(MynosActionType.SaveGame, OnSaveGame);
		Game.EventManager.RegisterListener(MynosActionType.LoadGame, OnLoadGame);
		Game.EventManager.RegisterListener(MynosActionType.DeleteSavegame, OnDeleteSavegame);
	}

	/// <summary>
	/// Writes the scene, the scene histories (with the current scene's entities as they are now)
	/// and the variables to the name's file, then queues GameSaved with the name.
	/// </summary>
	private void OnSaveGame(MynosEvent e)
	{
		string name = (string)e.EventData;
		SceneSystem sceneSystem = Game.SystemManager.GetSystemDerivedFrom<SceneSystem>();
		sceneSystem.SaveMovedCharacterPositions();

		Savegame savegame = new Savegame();
		savegame.Scene = sceneSystem.CurrentScene;
		savegame.ActionHistory = sceneSystem.ActionHistory;
		savegame.BoolVariables = Copy<bool>(Game.VariableSystem.VariableTable.BoolVariables());
		savegame.IntVariables = Copy<int>(Game.VariableSystem.VariableTable.IntVariables());
		savegame.StringVariables = Copy<string>(Game.VariableSystem.VariableTable.StringVariables());

		Directory.CreateDirectory(PathToSavegames);
		XmlPersistence.WriteXmlToFile(PathToSavegames + name + ".xml", savegame, false);
		Game.EventManager.QueueEvent(MynosEventType.GameSaved, name, "SavegameSystem.OnSaveGame");
	}

	/// <summary>
	/// Reads the name's file, restores the variables (one not in the savegame goes back to its
	/// unset value) and the scene histories, and changes to the saved scene, where SceneSystem
	/// replays its history.
	/// </summary>
	private void OnLoadGame(MynosEvent e)
	{
		string name = (string)e.EventData;
		Savegame savegame = XmlPersistence.ReadXmlFromFile<Savegame>(PathToSavegames + name + ".xml", false);

		VariableSystem variables = Game.VariableSystem;
		foreach (string variable in Names<bool>(variables.VariableTable.BoolVariables()))
		{
			if (!savegame.BoolVariables.ContainsKey(variable))
			{
				variables.SetBoolValue(variable, false);
			}
		}
		foreach (string variable in Names<int>(variables.VariableTable.IntVariables()))
		{
			if (!savegame.IntVariables.ContainsKey(variable))
			{
				variables.SetIntValue(variable, 0);
			}
		}
		foreach (string variable in Names<string>(variables.VariableTable.StringVariables()))
		{
			if (!savegame.StringVariables.ContainsKey(variable))
			{
				variables.SetStringValue(variable, string.Empty);
			}
		}
		foreach (KeyValuePair<string, bool> variable in savegame.BoolVariables)
		{
			variables.SetBoolValue(variable.Key, variable.Value);
		}
		foreach (KeyValuePair<string, int> variable in savegame.IntVariables)
		{
			variables.SetIntValue(variable.Key, variable.Value);
		}
		foreach (KeyValuePair<string, string> variable in savegame.StringVariables)
		{
			variables.SetStringValue(variable.Key, variable.Value);
		}

		Game.SystemManager.GetSystemDerivedFrom<SceneSystem>().ActionHistory = savegame.ActionHistory;
		Game.EventManager.QueueEvent(MynosActionType.ChangeScene, savegame.Scene, "SavegameSystem.OnLoadGame");
	}

	/// <summary>
	/// Deletes the name's file and queues SavegameDeleted with its file name.
	/// </summary>
	private void OnDeleteSavegame(MynosEvent e)
	{
		string fileName = (string)e.EventData + ".xml";
		File.Delete(PathToSavegames + fileName);
		Game.EventManager.QueueEvent(MynosEventType.SavegameDeleted, fileName, "SavegameSystem.OnDeleteSavegame");
	}

	private static SerializableDictionary<string, T> Copy<T>(System.Collections.IEnumerable variables)
	{
		SerializableDictionary<string, T> copy = new SerializableDictionary<string, T>();
		foreach (KeyValuePair<string, T> variable in variables)
		{
			copy.Add(variable.Key, variable.Value);
		}
		return copy;
	}

	private static List<string> Names<T>(System.Collections.IEnumerable variables)
	{
		List<string> names = new List<string>();
		foreach (KeyValuePair<string, T> variable in variables)
		{
			names.Add(variable.Key);
		}
		return names;
	}
}
