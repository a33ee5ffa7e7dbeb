using System;
using Zallelia.Mynos.Tests;
using SharpUnit;
using UnityEngine;

/// <summary>
/// Runs our Unit tests.
/// </summary>
public class MynosTestRunner : MonoBehaviour
{
	/// <summary>
	/// The test suite for the tests.
	/// </summary>
	private TestSuite testSuite;
	
	/// <summary>
	/// The last test result.
	/// </summary>
	/// <value>
	/// The last result.
	/// </value>
	private TestResult lastResult;
	
	/// <summary>
	/// Gets the test suite.
	/// </summary>
	/// <value>
	/// The test suite.
	/// </value>
	public TestSuite TestSuite { get { return testSuite; } }
	
	/// <summary>
	/// Gets the last test result.
	/// </summary>
	/// <value>
	/// The last result.
	/// </value>
	public TestResult LastResult { get { return lastResult; } }
	
	/// <summary>
	/// Used to initialize the tests. Do not destroy on load.
	/// </summary>
	public void Awake() 
	{
		// The runner must survive the scene loads below, or OnLevelWasLoaded would never run on it
		// and the results would be lost.
		DontDestroyOnLoad(this.transform.gameObject);
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		// These suites need no scene content; the suites that depend on scenes run after the loads
		// in OnLevelWasLoaded.
		testSuite = new TestSuite();
		testSuite.AddAll(new EntitySystemTest());
		testSuite.AddAll(new SystemManagerTest());
		testSuite.AddAll(new SceneSystemTest());
		testSuite.AddAll(new GameTest());
		testSuite.AddAll(new EventManagerTest());
		testSuite.AddAll(new PositionSystemTest());
		testSuite.AddAll(new TriggerConditionTest());
		testSuite.AddAll(new TriggerStatementTest());
		testSuite.AddAll(new DialogueSystemTest());
		testSuite.AddAll(new LightSystemTest());
		testSuite.AddAll(new EncryptionTest());
		testSuite.AddAll(new TimerSystemTest());
		testSuite.AddAll(new XMLSerializationTest());
		testSuite.AddAll(new DecisionSystemTest());
		testSuite.AddAll(new SettingsSystemTest());
		testSuite.AddAll(new LanguageSystemTest());
		testSuite.AddAll(new GraphicsSystemTest());
		testSuite.AddAll(new SoundSystemTest());
		testSuite.AddAll(new FlickerSoundObserverTest());
		testSuite.AddAll(new SceneHistoryTest());
		testSuite.AddAll(new AssetBundleSystemTest());
		testSuite.AddAll(new MovementTest());
		testSuite.AddAll(new AlcatrazMovementTest());
		testSuite.AddAll(new FollowerTest());
		testSuite.AddAll(new InputSystemTest());
		testSuite.AddAll(new HotspotEntityTest());
		testSuite.AddAll(new LocalItemInteractionSystemTest());
		testSuite.AddAll(new GuiButtonTest());
		testSuite.AddAll(new FlickerTest());
		testSuite.AddAll(new ObjectiveViewSystemTest());
		testSuite.AddAll(new InventoryTest());
		testSuite.AddAll(new InventoryOpenerTest());
		testSuite.AddAll(new SavegameSystemTest());
		testSuite.AddAll(new AutoSaveSystemTest());
		testSuite.AddAll(new QuickSaveSystemTest());
		testSuite.AddAll(new ScreenshotSystemTest());
		testSuite.AddAll(new FadeSystemTest());
		testSuite.AddAll(new MenuSystemTest());
	}
	
	/// <summary>
	/// Runs all the tests.
	/// </summary>
	public void RunAllTests() 
	{
		// A null argument starts a new result; the later Run calls pass lastResult so all results
		// collect in one object.
		lastResult = testSuite.Run(null);
		// Loading the scene continues the run in OnLevelWasLoaded on a later frame, so the result
		// is not complete when this returns.
		Application.LoadLevel("NavigationTestScene");
	}
	
	/// <summary>
	/// Called when the level was loaded.
	/// </summary>
	public void OnLevelWasLoaded()
	{
		// Each scene loads the next one, so the order is fixed: NavigationTestScene, then
		// NavigationTestScene2, with the hotspot tests last.
		if(Application.loadedLevelName.Equals("NavigationTestScene"))
		{
			testSuite = new TestSuite();
			testSuite.AddAll(new AnimationSystemTest());
			testSuite.AddAll(new CharacterSystemTest());
			lastResult = testSuite.Run(lastResult);
			Application.LoadLevel("NavigationTestScene2");
		}
		else if(Application.loadedLevelName.Equals("NavigationTestScene2"))
		{
			testSuite = new TestSuite();
			testSuite.AddAll(new HotspotSystemTest());
			lastResult = testSuite.Run(lastResult);
		}
	}
}
