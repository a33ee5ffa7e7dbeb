using System;
using System.Globalization;
using Zallelia.Mynos;

/// <summary>
/// QuickSaveSystem for saving and loading of managed game state
/// </summary>
public class QuickSaveSystem : MynosSystem
{
    /// <summary>
    /// Indicates if the quick save state should be loaded by key left
    /// </summary>
    private string quickLoadStateName = String.Empty;

    /// <summary>
    /// ctor
    /// </summary>
    public QuickSaveSystem()
    {
    }

    /// <summary>
    /// sets quick load state tag, will load it on next key pressure
    /// </summary>
    /// <param name="savestateName"></param> savestateName name of the state to load
    public void SetQuickLoadStateName(string savestateName)
    {
        quickLoadStateName = savestateName;
    }

    /// <summary>
    /// <inheritdoc />
    /// </summary>
    /// <param name="game"></param> <inheritdoc />
    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);
        Game.EventManager.RegisterListener(MynosActionType.QuickSave, OnQuickSave);
        Game.EventManager.RegisterListener(MynosActionType.QuickLoad, OnQuickLoad);
    }

    private void OnQuickSave(MynosEvent e)
    {
        // Timestamp to the second with invariant culture, so the name is the same whatever the
        // locale. Two saves in the same second share a name.
        string saveName = DateTime.Now.ToString("yyyyMMddHHmmss", DateTimeFormatInfo.InvariantInfo);
        Game.EventManager.QueueEvent(MynosActionType.SaveGame, saveName, "QuickSaveSystem.OnQuickSave");
        string savegamePicture = SavegameSystem.PathToSavegames + saveName + ".png";
        Game.EventManager.QueueEvent(MynosActionType.TakeScreenshot, savegamePicture, "QuickSaveSystem.OnQuickSave");
        // Only the latest quick save is remembered for quick load.
        SetQuickLoadStateName(saveName);
    }

    private void OnQuickLoad(MynosEvent e)
    {
        // Does nothing until a name has been set by a save or by SetQuickLoadStateName.
        if (quickLoadStateName != null && !quickLoadStateName.Equals(String.Empty))
        {
            Game.EventManager.QueueEvent(MynosActionType.LoadGame, quickLoadStateName, "QuickSaveSystem.OnQuickLoad");
        }
    }
}
