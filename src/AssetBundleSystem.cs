/*
 * Loads Unity asset bundles from files under the game's data folder, keeps them by key and serves
 * assets by name from them. Global bundles load once at start. A ChangeScene action loads the
 * scene's music, effect, voice and animation bundles plus any listed dependencies, recording each
 * key in bundlesLoadedInCurrentScene. The following SceneChanged event unloads keys loaded for the
 * previous scene but not this one, then rolls the current list into the previous one. A voice
 * language change hard-unloads every key containing "Voice" and reloads voice bundles.
 */
using System.Collections;
using System.Collections.Generic;
using Zallelia.Mynos;
using UnityEngine;
using System.IO;
using Zallelia.Mynos.EventData;

public class AssetBundleSystem : MynosSystem, IAssetSystem
{
    // Dictionary with all loaded asset bundles
    // It maps an identifier to an asset bundle
    private Dictionary<string, AssetBundle> loadedBundles = new Dictionary<string, AssetBundle>();
   
    // Here we add primarily the Scene assets
    private List<string> bundlesLoadedInCurrentScene = new List<string>();
    /// <summary>
    /// Keys recorded for the scene before; OnSceneChanged unloads any of these that the new scene
    /// did not load again.
    /// </summary>
    private List<string> bundlesLoadedInPreviousScene = new List<string>();
    /// <summary>
    /// Name of the last completed scene change; a ChangeScene or SceneChanged for the same name
    /// loads and unloads nothing.
    /// </summary>
    private string lastSceneToLoad = string.Empty;

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);

        Game.EventManager.RegisterListener(MynosActionType.ChangeScene, OnChangeScene);
        Game.EventManager.RegisterListener(MynosEventType.SceneChanged, OnSceneChanged);
        
        Game.EventManager.RegisterListener(MynosEventType.VoiceLanguageChanged, OnVoiceLanguageChanged);

        LoadGlobalBundles();
    }

    // Global Assets are loaded here
    private void LoadGlobalBundles()
    {
        // Each global load records its key in bundlesLoadedInCurrentScene, which is why both lists
        // are cleared after these five calls.
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Inventory/" + Game.VoiceLanguage + ".Unity3d", "InventoryVoiceFiles");
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Voice/INV/" + Game.VoiceLanguage + ".Unity3d", "VoiceINV");
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/SFX/generic.Unity3d", "GenericSFX");
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/SFX/User Interface.Unity3d", "UISFX");
        LoadAssetBundle(Application.dataPath + "/GameData/Textures/Alcatraz/Global.Unity3d", "GlobalTextures");

        // Keep global bundles alive 
        bundlesLoadedInCurrentScene.Clear();
        bundlesLoadedInPreviousScene.Clear();
    }
    
    private void LoadAssetBundle(string path, string bundleKey)
    {
        LoadBundleDirectly(path, bundleKey);
    }

    private void LoadBundleDirectly(string path, string bundleKey)
    {
        // Spins without yielding until Unity's cache reports ready, blocking the caller for that
        // time.
        while (!Caching.ready)
        {
        }
        
        
        // A missing file is logged and skipped; no key is stored, so name lookups find nothing
        // from it.
        if (!File.Exists(path))
        {
            Debug.LogError("Asset bundle does not exist! " + path);
            
            return;
        }

        // The WWW request is waited for here, with no yield, so its error and bundle are read
        // once it is done.
        var www = new WWW("file://./" + path);
        while (!www.isDone)
        {
        }

        if (www.error != null)
        {
            Game.LogSystem.Error("Error in loading asset bundle from " + path + "\n" + www.error);
        }
        else
        {
            try
            {
                // An existing key keeps its bundle and the new one is not stored, but the key is
                // still recorded for the current scene, so a scene bundle requested again stays
                // loaded through the next scene change.
                if (!loadedBundles.ContainsKey(bundleKey))
                {
                    loadedBundles.Add(bundleKey, www.assetBundle);
                }
                bundlesLoadedInCurrentScene.Add(bundleKey);

                Debug.LogWarning("Loading Bundle: " + bundleKey);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Error in loading asset bundle " + path + "\n" + e.ToString());
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Coroutine variant taking the path and key in an object array. It yields while the cache and
    /// request finish and hard-unloads any bundle already held under the key before replacing it.
    /// It records nothing in the scene lists, so scene changes leave its bundles alone.
    /// </summary>
    private IEnumerator LoadBundle(object[] parameters)
    {
        var path = parameters[0] as string;
        var assetBundleKey = parameters[1] as string;
     
        //Warten bis Unity Caching fertig ist
        while (!Caching.ready)
        {
            yield return null;
        }

        var www = new WWW("file://./" + path);
        yield return www;

        if (www.error != null)
        {
            Game.LogSystem.Error("Error in loading asset bundle from " + path + "\n" + www.error);
        }
        else
        {
            if (loadedBundles.ContainsKey(assetBundleKey))
            {
                if (loadedBundles[assetBundleKey] != null)
                {
                    //true: unload hard, unsaved chnages are lost
                    loadedBundles[assetBundleKey].Unload(true);
                }
                loadedBundles[assetBundleKey] = www.assetBundle;
            }
            else
            {
                loadedBundles.Add(assetBundleKey, www.assetBundle);
            }

            Debug.LogWarning("Loading Bundle: " + assetBundleKey);
        }
        www.Dispose();
    }

    /// <summary>
    /// Loads an asset from an asset bundle
    /// </summary>
    /// <param name="name">Name of the asset</param>
    /// <returns>The asset that was loded</returns>
    public Object LoadAssetByName(string name)
    {
        // Strips the voice language folder, so with VoiceLanguage "X" the name "X/clip" becomes
        // "clip"; Replace removes every occurrence, not only a leading one.
        name = name.Replace(Game.VoiceLanguage + "/", string.Empty);
        
        Debug.LogWarning("looking up: " + name);
        // Returns from the first bundle, in the dictionary's enumeration order, that contains the
        // name; null when none does.
        foreach (AssetBundle currentBundle in loadedBundles.Values)
        {
            if (currentBundle != null && currentBundle.Contains(name))
            {
                return currentBundle.Load(name);
            }
        }
        return null;
    }

    /// <summary>
    /// Frees an asset from an asset bundle
    /// </summary>
    /// <param name="asset">The asset that needs to be freed</param>
    public void FreeAsset(Object asset)
    {
    }

    private void OnChangeScene(MynosEvent e)
    {
        string sceneName = e.EventData as string;

        // Bundles are loaded before the SceneAssetsLoaded event is queued, so the scene's assets are
        // available when it loads.
        if (!lastSceneToLoad.Equals(sceneName))
        {
            LoadSceneStuffWithDependencies(sceneName);
        }
        
        // Queued in both branches, so SceneAssetsLoaded follows every ChangeScene.
        Game.EventManager.QueueEvent(MynosEventType.SceneAssetsLoaded, sceneName, "AssetBundleSystem.OnChangeScene");
    }

    private void LoadSceneStuffWithDependencies(string sceneName)
    {
        LoadSceneStuff(sceneName);
        // The game object's optional dependency list names more bundles; without it only the
        // scene's own bundles load.
        AssetOverviewComponent assetOverview = Game.GetComponent<AssetOverviewComponent>();
        if (assetOverview != null)
        {
            // Each dependency entry names another scene whose voice, effect or music bundle loads
            // under the same key scheme, so a bundle shared by scenes is held once.
            AssetOverviewComponent.SceneAssetDependency dependency = assetOverview.Get(sceneName);
            if (dependency != null)
            {
                foreach (string assetScene in dependency.VoiceAssetScenes)
                {
                    LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Voice/" + assetScene + "/" + Game.VoiceLanguage + ".unity3d", "Voice" + assetScene);
                }
                foreach (string assetScene in dependency.EffectAssetScenes)
                {
                    LoadAssetBundle(Application.dataPath + "/GameData/Sounds/SFX/" + assetScene + ".unity3d", "SFX" + assetScene);
                }
                foreach (string assetScene in dependency.MusicAssetScenes)
                {
                    LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Music/" + assetScene + ".unity3d", "Music" + assetScene);
                }
            }
        }
    }

    private void LoadSceneStuff(string sceneName)
    {
        // Keys are the category plus the scene name, e.g. "Music" + "A" gives "MusicA"; the unload
        // pass compares these same keys.
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Music/" + sceneName + ".unity3d", "Music" + sceneName);
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/SFX/" + sceneName + ".unity3d", "SFX" + sceneName);
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Voice/" + sceneName + "/" + Game.VoiceLanguage + ".unity3d", "Voice" + sceneName);
        LoadAssetBundle(Application.dataPath + "/GameData/Textures/Alcatraz/Local/Animations/" + sceneName + ".unity3d", "Animations" + sceneName);
    }
    
    private void OnSceneChanged(MynosEvent e)
    {
        string sceneName = e.EventData as string;

        if (!lastSceneToLoad.Equals(sceneName))
        {
            // Example: the previous scene loaded MusicA and SFXShared and the new one loaded
            // MusicB and SFXShared; only MusicA is unloaded, and SFXShared stays.
            foreach (string bundle in bundlesLoadedInPreviousScene)
            {
                if (!bundlesLoadedInCurrentScene.Contains(bundle))
                {
                    // Global keys are guarded here because OnVoiceLanguageChanged reloads two of
                    // them through LoadAssetBundle, which records them in the scene list.
                    if (!isGlobalBundle(bundle))  {
                        // Ich decke mich gegen zu frühes unloading ab durch perspektivisches prüfen.
                        if (loadedBundles.ContainsKey(bundle))
                        {
                             if (loadedBundles[bundle] != null)
                            {
                                // Unload(false) frees the bundle but leaves objects already loaded
                                // from it in memory, unlike the hard unloads elsewhere.
                                loadedBundles[bundle].Unload(false);
                            }
                            loadedBundles.Remove(bundle);
                            Debug.LogWarning("Unloading Bundle: " + bundle);
                            
                        } 

                    }
                }
            }
            // The current scene's keys become the previous ones, and the current list starts empty
            // for the next ChangeScene.
            bundlesLoadedInPreviousScene.Clear();
            bundlesLoadedInPreviousScene.AddRange(bundlesLoadedInCurrentScene);
            bundlesLoadedInCurrentScene.Clear();

            lastSceneToLoad = sceneName;
        }
            
        Game.EventManager.QueueEvent(MynosEventType.SceneLoaded, null, "AssetBundleSystem.OnSceneChanged");
    }

    /// <summary>
    /// Matches the five keys loaded in LoadGlobalBundles; a global key missing here could be
    /// unloaded by OnSceneChanged once it appears in a scene list.
    /// </summary>
    private bool isGlobalBundle(string bundleName)
    {
        return bundleName.Equals("InventoryVoiceFiles") || bundleName.Equals("VoiceINV") || bundleName.Equals("GenericSFX")
            || bundleName.Equals("UISFX") || bundleName.Equals("GlobalTextures");
    }

    private void OnVoiceLanguageChanged(MynosEvent e)
    {
        List<string> keysToRemove = new List<string>();
        // Matches by substring, so "InventoryVoiceFiles", "VoiceINV" and every "Voice" + scene key
        // are removed. Keys are gathered first because the dictionary cannot change while its keys
        // are enumerated.
        foreach (string key in loadedBundles.Keys)
        {
            if (key.Contains("Voice"))
            {
                keysToRemove.Add(key);
                if (loadedBundles[key] != null)
                {
                    //true: totally remove bundle, unsaved changes are lost
                    loadedBundles[key].Unload(true);
                }
            }
        }
        // Dropping the keys from both scene lists keeps OnSceneChanged from touching them; the
        // reloads below record fresh entries.
        foreach (string key in keysToRemove)
        {
            loadedBundles.Remove(key);
            bundlesLoadedInCurrentScene.Remove(key);
            bundlesLoadedInPreviousScene.Remove(key);
        }

        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Inventory/" + Game.VoiceLanguage + ".Unity3d","InventoryVoiceFiles");
        LoadAssetBundle(Application.dataPath + "/GameData/Sounds/Voice/INV/" + Game.VoiceLanguage + ".Unity3d","VoiceINV");
        // Reloads the current level's bundles for the new language; keys still held, such as its
        // music and effects, keep their bundles and are only recorded again.
        LoadSceneStuffWithDependencies(Application.loadedLevelName);
    }
}
