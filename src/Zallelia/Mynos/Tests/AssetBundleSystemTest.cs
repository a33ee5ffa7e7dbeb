using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the AssetBundleSystem, with the bundles under Assets/GameData.
	/// </summary>
	public class AssetBundleSystemTest : MynosTestCase
	{
		/// <summary>
		/// Tests the global, voice and scene bundles and finding their assets by name.
		/// </summary>
		[UnitTest()]
		public void TestLoadAndUnloadBundles()
		{
			IAssetSystem assets = Game.SystemManager.GetSystemDerivedFrom<IAssetSystem>();
			
			// The voice bundles load again in the new voice language, as LanguageSystem sets it.
			Game.VoiceLanguage = "EN";
			Game.EventManager.QueueEvent(MynosEventType.VoiceLanguageChanged, "EN");
			Game.EventManager.ProcessEvents();
			Assert.NotNull(assets.LoadAssetByName("EN/Default") as AudioClip);
			Assert.NotNull(assets.LoadAssetByName("Inventory/INV_outer_folder_ItemArea") as Texture2D);
			
			// A scene's bundles load on ChangeScene and are unloaded once the next scene has changed
			// (the next one is not in the build, so no level load is left pending for later tests).
			Game.EventManager.QueueEvent(MynosActionType.ChangeScene, "UnitTestScene2");
			Game.EventManager.QueueEvent(MynosEventType.SceneChanged, "UnitTestScene2");
			Game.EventManager.ProcessEvents();
			Assert.NotNull(assets.LoadAssetByName("UnitTestScene2_sfx") as AudioClip);
			Game.EventManager.QueueEvent(MynosActionType.ChangeScene, "NavigationTestScene2");
			Game.EventManager.QueueEvent(MynosEventType.SceneChanged, "NavigationTestScene2");
			Game.EventManager.ProcessEvents();
			Assert.Null(assets.LoadAssetByName("UnitTestScene2_sfx"));
			Assert.NotNull(assets.LoadAssetByName("Inventory/INV_outer_folder_ItemArea"));
		}
	}
}
