/*
 * Stores the text and voice languages on the game when set-language actions arrive, and announces
 * each change with its own changed event. At start it queues both actions with the values from the
 * user settings stored as "User", or from the default settings when none are stored. Without a
 * settings system, nothing is queued at start.
 */
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

/// <summary>
/// Sets Mynos' language according to user choice
/// </summary>
public class LanguageSystem : MynosSystem
{
    public LanguageSystem()
    {

    }

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);
        Game.EventManager.RegisterListener(MynosActionType.SetLanguage, OnSetLanguage);
        Game.EventManager.RegisterListener(MynosActionType.SetVoiceLanguage, OnSetVoiceLanguage);

        // get language from user settings
        ISettingsSystem settingsSys = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>();
        if (settingsSys != null)
        {
            MynosGameSettings userSettings = settingsSys.GetUserSettings<MynosGameSettings>("User");
            if (userSettings == null)
            {
                userSettings = settingsSys.GetDefaultSettings();
            }
            // Queued as actions rather than set directly, so the handlers registered above apply
            // the values and also send the changed events.
            Game.EventManager.QueueEvent(MynosActionType.SetLanguage, userSettings.Language, "Language.InitSystem");
            Game.EventManager.QueueEvent(MynosActionType.SetVoiceLanguage, userSettings.VoiceLanguage, "Language.InitSystem");
        }
    }

    private void OnSetLanguage(MynosEvent e)
    {
        // EventData is read as a string; data of any other type becomes null, which is then stored
        // and announced.
        string newLanguage = e.EventData as string;
        Game.SelectedLanguage = newLanguage;
        Game.EventManager.QueueEvent(MynosEventType.LanguageChanged, newLanguage, "LanguageSystem.OnSetLanguage");
    }

    private void OnSetVoiceLanguage(MynosEvent e)
    {
        string newLanguage = e.EventData as string;
        Game.VoiceLanguage = newLanguage;
        Game.EventManager.QueueEvent(MynosEventType.VoiceLanguageChanged, newLanguage, "LanguageSystem.OnSetVoiceLanguage.");
    }
}
