using UnityEngine;
using SharpUnit;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the HotspotSystem on a hotspot entity that the test builds.
	/// </summary>
	public class HotspotEntityTest : MynosTestCase
	{
		private GameObject hotspotObject;

		private GameObject pointObject;

		/// <summary>
		/// Builds a hotspot and a walk-to point before the game, so the game finds them.
		/// </summary>
		public override void SetUp()
		{
			hotspotObject = new GameObject("Hotspot");
			hotspotObject.AddComponent<HotspotComponent>().Id = 501;
			pointObject = new GameObject("WalkToPoint");
			pointObject.AddComponent<WalkToPointComponent>().Id = 502;
			base.SetUp();
		}

		/// <summary>
		/// Clean up.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(hotspotObject);
			GameObject.DestroyImmediate(pointObject);
		}

		/// <summary>
		/// SetWalkToPoint gives the hotspot its point; SetHotspotReachable sets its reachability.
		/// </summary>
		[UnitTest()]
		public void TestWalkToPointAndReachable()
		{
			HotspotComponent hotspot = hotspotObject.GetComponent<HotspotComponent>();
			Game.EventManager.QueueEvent(MynosActionType.SetWalkToPoint, new IntIntData(501, 502));
			Game.EventManager.QueueEvent(MynosActionType.SetHotspotReachable, new IntBoolData(501, false));
			Game.EventManager.ProcessEvents();
			Assert.Equal(pointObject.GetComponent<WalkToPointComponent>(), hotspot.WalkToPoint);
			Assert.False(hotspot.ReachAbleHotspot);
		}
	}
}
