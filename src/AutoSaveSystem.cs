/*
 * Saves the game automatically every ten minutes of unpaused play and keeps only the newest
 * autosave. A GameStarted or GameResumed event restarts the timer, while the pause and unpause
 * actions stop and resume it. UpdateSystem adds each frame's time and calls SaveGame when the
 * threshold is reached. The previous autosave's name is kept in PlayerPrefs so that save can be
 * deleted.
 */
using System;
using System.Text;

using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using UnityEngine;

public class AutoSaveSystem: MynosSystem
{
    private const float minutesToSave = 10;
    private float timeSinceLastSave;
    private bool counting = false;

    private const string autoSaveStateKey = "LastSavedAutoSaveName";

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);
        Game.EventManager.RegisterListener(MynosEventType.GameStarted, OnStartTimer);
        Game.EventManager.RegisterListener(MynosEventType.GameResumed, OnStartTimer);
        Game.EventManager.RegisterListener(MynosActionType.PauseGame, OnPauseTimer);
        Game.EventManager.RegisterListener(MynosActionType.UnpauseGame, OnContinueTimer);
    }

    public override void UpdateSystem(float dt)
    {
        base.UpdateSystem(dt);
        if (counting)
        {
            timeSinceLastSave += dt;

            // Ten minutes gives 600 seconds; the counter restarts at zero, so any time beyond 600
            // in the saving frame is dropped.
            if (timeSinceLastSave >= minutesToSave*60)
            {
                timeSinceLastSave = 0;
                SaveGame(string.Empty);
            }
        }
    }

    /// <summary>
    /// Starting or resuming from the GameResumed event resets the countdown, while the UnpauseGame
    /// action only resumes it.
    /// </summary>
    private void OnStartTimer(MynosEvent e)
    {
        timeSinceLastSave = 0;
        counting = true;
    }

    private void OnPauseTimer(MynosEvent e)
    {
        counting = false;
    }

    private void OnContinueTimer(MynosEvent e)
    {
        counting = true;
    }

    private void SaveGame(string savegameName)
    {
        // The argument is replaced by a 14-digit local timestamp formatted with the invariant
        // culture, so each autosave gets its own name.
        savegameName = DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);

        Game.EventManager.QueueEvent(MynosActionType.SaveGame, savegameName, "AutoSaveSystem.SaveGame");

        // The screenshot shares the savegame's name, with a .png extension, in the savegame
        // folder.
        string path = SavegameSystem.PathToSavegames + savegameName + ".png";

        Game.EventManager.QueueEvent(MynosActionType.TakeScreenshot, path, "AutoSaveSystem.SaveGame");

        // Deleting the name stored by the previous autosave and then storing the new one leaves
        // only the latest autosave.
        string lastAutoSaveName = PlayerPrefs.GetString(autoSaveStateKey);
        if (!lastAutoSaveName.Equals(string.Empty))
        {
            DeleteGame(lastAutoSaveName);
        }
            

        PlayerPrefs.SetString(autoSaveStateKey, savegameName);
    }

    private void DeleteGame(string savegameName)
    {
        Game.EventManager.QueueEvent(MynosActionType.DeleteSavegame, savegameName, "AutoSaveSystem.DeleteGame");
    }
}
