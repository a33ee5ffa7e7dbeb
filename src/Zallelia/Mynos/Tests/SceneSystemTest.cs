using UnityEngine;
using SharpUnit;
using Zallelia.Mynos;
using Zallelia.Mynos.Extensions;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the SceneSystem.
	/// </summary>
	public class SceneSystemTest : MynosTestCase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.SceneSystemTest"/> class.
		/// </summary>
		public SceneSystemTest() {}
		
		/// <summary>
		/// Tests the scene change.
		/// </summary>
		[UnitTest()]
		public void TestChangeScene() {
			// The check only shows that a load started; the load itself does not finish inside
			// this test.
			Game.EventManager.QueueEvent(MynosActionType.ChangeScene, "UnitTestScene2");
			Game.EventManager.ProcessEvents();
			Assert.True(Application.isLoadingLevel);
		}
	}
}
