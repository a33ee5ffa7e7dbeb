/*
 * Mirrors Unity's display and quality settings in read-only properties and changes them only
 * through game events. InitSystem seeds the properties from the saved user settings, or the
 * defaults, and from QualitySettings. It then registers one handler per setting and, last, queues
 * one event per setting so those handlers push every stored value into Unity. Each handler stores
 * the payload in its property and writes it to Screen or QualitySettings.
 */
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using UnityEngine;

public class GraphicsSystem : MynosSystem
{
    public GraphicsSystem()
    {

    }

    /// <summary>
    /// OnSetResolution passes this value to Screen.SetResolution, so a resolution change keeps the
    /// current full-screen state.
    /// </summary>
    public bool FullScreenMode
    {
        get;
        private set;
    }

    public int ResolutionWidth
    {
        get;
        private set;
    }

    public int ResolutionHeight
    {
        get;
        private set;
    }

    public int ResolutionRefreshRate
    {
        get;
        private set;
    }

    public int PixelLightCount
    {
        get;
        private set;
    }

    public AnisotropicFiltering AnisotropicFiltering
    {
        get;
        private set;
    }

    public int AntiAliasing
    {
        get;
        private set;
    }

    public ShadowProjection ShadowProjection
    {
        get;
        private set;
    }

    /// <summary>
    /// Unlike the other properties, this setter and the ShadowDistance setter are public. Writing
    /// them changes only the property; QualitySettings changes through the matching handler.
    /// </summary>
    public int ShadowCascades
    {
        get;
        set;
    }

    public float ShadowDistance
    {
        get;
        set;
    }

    public BlendWeights BlendWeights
    {
        get;
        private set;
    }

    /// <summary>
    /// Taken from user settings, this is 1 or 0. It is never read back from QualitySettings, so
    /// without a settings system it stays 0 until a SetVsyncCount event arrives.
    /// </summary>
    public int VsyncCount
    {
        get;
        private set;
    }

    public float LodBias
    {
        get;
        private set;
    }

    public int MaximumLodLevel
    {
        get;
        private set;
    }

    public int QualityLevel
    {
        get;
        private set;
    }

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);

        // The settings system is optional. Without it, the resolution, full-screen, vsync and
        // quality-level properties keep their default values.
        ISettingsSystem settingsSystem = Game.SystemManager.GetSystemDerivedFrom<ISettingsSystem>();

        if (settingsSystem != null)
        {
            // Settings saved under the "User" key win; the defaults are used only when none are
            // stored.
            var userSettings = settingsSystem.GetUserSettings<MynosGameSettings>("User");
            if (userSettings == null)
            {
                userSettings = settingsSystem.GetDefaultSettings();
            }

            ResolutionWidth = userSettings.XResolution;
            ResolutionHeight = userSettings.YResolution;
            ResolutionRefreshRate = userSettings.Refreshrate;
            FullScreenMode = userSettings.GetFullscreen();
            // Maps the boolean onto Unity's vSyncCount, where 1 waits for every vertical blank and
            // 0 turns syncing off.
            VsyncCount = userSettings.GetVSyncEnabled() ? 1 : 0;
            AntiAliasing = userSettings.AntiAliasing;
            QualityLevel = userSettings.QualitySetting;

            // The second argument also applies the expensive changes of the level.
            QualitySettings.SetQualityLevel(userSettings.QualitySetting, true);
            // Restores the saved anti-aliasing, which the quality level has overwritten.
            QualitySettings.antiAliasing = AntiAliasing;
        }

        // Reads the remaining values back from Unity, so they reflect the quality level just
        // applied.
        AnisotropicFiltering = QualitySettings.anisotropicFiltering;
        // Keeps the saved anti-aliasing value restored above; without settings it is the quality
        // level's.
        AntiAliasing = QualitySettings.antiAliasing;
        BlendWeights = QualitySettings.blendWeights;
        LodBias = QualitySettings.lodBias;
        PixelLightCount = QualitySettings.pixelLightCount;
        MaximumLodLevel = QualitySettings.maximumLODLevel;
        ShadowCascades = QualitySettings.shadowCascades;
        ShadowDistance = QualitySettings.shadowDistance;
        ShadowProjection = QualitySettings.shadowProjection;

        // The casts in each handler set the payload type that its event must carry.
        Game.EventManager.RegisterListener(MynosActionType.SetFullScreenMode, OnSetFullScreenMode);
        Game.EventManager.RegisterListener(MynosActionType.SetResolution, OnSetResolution);
        Game.EventManager.RegisterListener(MynosActionType.SetPixelLightCount, OnSetPixelLightCount);
        Game.EventManager.RegisterListener(MynosActionType.SetAnisotropicFiltering, OnSetAnisotropicFiltering);
        Game.EventManager.RegisterListener(MynosActionType.SetAntiAliasing, OnSetAntiAliasing);
        Game.EventManager.RegisterListener(MynosActionType.SetShadowProjection, OnSetShadowProjection);
        Game.EventManager.RegisterListener(MynosActionType.SetShadowCascades, OnSetShadowCascades);
        Game.EventManager.RegisterListener(MynosActionType.SetShadowDistance, OnSetShadowDistance);
        Game.EventManager.RegisterListener(MynosActionType.SetBlendWeights, OnSetBlendWeights);
        Game.EventManager.RegisterListener(MynosActionType.SetVsyncCount, OnSetVsyncCount);
        Game.EventManager.RegisterListener(MynosActionType.SetLodBias, OnSetLodBias);
        Game.EventManager.RegisterListener(MynosActionType.SetMaximumLodLevel, OnSetMaximumLodLevel);
        Game.EventManager.RegisterListener(MynosActionType.SetQualityLevel, OnSetQualityLevel);

        // Runs after registration, so the queued events have handlers that push every stored value
        // into Unity.
        InitializeGraphicsSettings();
    }

    private void OnSetFullScreenMode(MynosEvent e)
    {
        // Unboxes directly, so any payload that is not a boxed bool throws InvalidCastException.
        FullScreenMode = (bool)e.EventData;

        Screen.fullScreen = FullScreenMode;
    }

    private void OnSetResolution(MynosEvent e)
    {
        ResolutionData resolutionData = (ResolutionData)e.EventData;
        ResolutionWidth = resolutionData.Width;
        ResolutionHeight = resolutionData.Height;
        ResolutionRefreshRate = resolutionData.RefreshRate;
        // Applies width, height and refresh rate in one call. For example, 1920, 1080 and 60 with
        // FullScreenMode true switches to that full-screen mode.
        Screen.SetResolution(ResolutionWidth, ResolutionHeight, FullScreenMode, ResolutionRefreshRate);
    }

    private void OnSetPixelLightCount(MynosEvent e)
    {
        PixelLightCount = (int)e.EventData;

        QualitySettings.pixelLightCount = PixelLightCount;
    }

    private void OnSetAnisotropicFiltering(MynosEvent e)
    {
        // The payload is unboxed as int before the enum conversion, so it must be an int or an
        // int-backed enum value. InitializeGraphicsSettings queues the enum itself.
        AnisotropicFiltering = (AnisotropicFiltering)(int)e.EventData;

        QualitySettings.anisotropicFiltering = AnisotropicFiltering;
    }

    private void OnSetAntiAliasing(MynosEvent e)
    {
        AntiAliasing = (int)e.EventData;

        QualitySettings.antiAliasing = AntiAliasing;
    }

    private void OnSetShadowProjection(MynosEvent e)
    {
        ShadowProjection = (ShadowProjection)(int)e.EventData;

        QualitySettings.shadowProjection = ShadowProjection;
    }

    private void OnSetShadowCascades(MynosEvent e)
    {
        ShadowCascades = (int)e.EventData;

        QualitySettings.shadowCascades = ShadowCascades;
    }

    private void OnSetShadowDistance(MynosEvent e)
    {
        // Unboxing as float means a boxed double or int payload throws. Callers must queue a
        // float, as InitializeGraphicsSettings does.
        ShadowDistance = (float)e.EventData;

        QualitySettings.shadowDistance = ShadowDistance;
    }

    private void OnSetBlendWeights(MynosEvent e)
    {
        BlendWeights = (BlendWeights)(int)e.EventData;

        QualitySettings.blendWeights = BlendWeights;
    }

    private void OnSetVsyncCount(MynosEvent e)
    {
        VsyncCount = (int)e.EventData;

        QualitySettings.vSyncCount = VsyncCount;
    }

    private void OnSetLodBias(MynosEvent e)
    {
        LodBias = (float)e.EventData;

        QualitySettings.lodBias = LodBias;
    }

    private void OnSetMaximumLodLevel(MynosEvent e)
    {
        MaximumLodLevel = (int)e.EventData;

        QualitySettings.maximumLODLevel = MaximumLodLevel;
    }

    private void OnSetQualityLevel(MynosEvent e)
    {
        QualityLevel = (int)e.EventData;

        // SetQualityLevel replaces the per-setting values with those of the chosen level.
        QualitySettings.SetQualityLevel(QualityLevel, true);

        // restore settings which will be overwritten by the quality level setting
        QualitySettings.antiAliasing = AntiAliasing;
        QualitySettings.vSyncCount = VsyncCount;
        // The other properties are re-read so they match the new level. Values set earlier by
        // their own events, such as the pixel light count, are replaced here. AntiAliasing reads
        // back the value just restored.
        AnisotropicFiltering = QualitySettings.anisotropicFiltering;
        AntiAliasing = QualitySettings.antiAliasing;
        BlendWeights = QualitySettings.blendWeights;
        LodBias = QualitySettings.lodBias;
        PixelLightCount = QualitySettings.pixelLightCount;
        MaximumLodLevel = QualitySettings.maximumLODLevel;
        ShadowCascades = QualitySettings.shadowCascades;
        ShadowDistance = QualitySettings.shadowDistance;
        ShadowProjection = QualitySettings.shadowProjection;
    }

    private void InitializeGraphicsSettings()
    {
        // Builds the ResolutionData payload that OnSetResolution unpacks.
        var resolution = new ResolutionData { Width = ResolutionWidth, Height = ResolutionHeight, RefreshRate = ResolutionRefreshRate };
        // FullScreenMode already holds the saved value here, and OnSetResolution reads it as well.
        Game.EventManager.QueueEvent(MynosActionType.SetFullScreenMode, FullScreenMode);
        Game.EventManager.QueueEvent(MynosActionType.SetResolution, resolution);
        Game.EventManager.QueueEvent(MynosActionType.SetPixelLightCount, PixelLightCount);
        Game.EventManager.QueueEvent(MynosActionType.SetAnisotropicFiltering, AnisotropicFiltering);
        Game.EventManager.QueueEvent(MynosActionType.SetAntiAliasing, AntiAliasing);
        Game.EventManager.QueueEvent(MynosActionType.SetShadowProjection, ShadowProjection);
        Game.EventManager.QueueEvent(MynosActionType.SetShadowCascades, ShadowCascades);
        Game.EventManager.QueueEvent(MynosActionType.SetShadowDistance, ShadowDistance);
        Game.EventManager.QueueEvent(MynosActionType.SetBlendWeights, BlendWeights);
        Game.EventManager.QueueEvent(MynosActionType.SetVsyncCount, VsyncCount);
        Game.EventManager.QueueEvent(MynosActionType.SetLodBias, LodBias);
        Game.EventManager.QueueEvent(MynosActionType.SetMaximumLodLevel, MaximumLodLevel);
        // Its handler replaces the per-setting values with the level's own and keeps only
        // anti-aliasing and vsync. So this event decides the final values of the others when it is
        // handled after them.
        Game.EventManager.QueueEvent(MynosActionType.SetQualityLevel, QualityLevel);
    }
}
