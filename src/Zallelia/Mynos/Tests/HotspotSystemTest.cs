using UnityEngine;
using SharpUnit;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the HotspotSystem.
	/// </summary>
	public class HotspotSystemTest : MynosTestCase
	{
		/// <summary>
		/// The hotspot id.
		/// </summary>
		private int hotspotId = 1000000006;
		
		/// <summary>
		/// The walk to point id.
		/// </summary>
		private int walkToPointId = 21;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.HotspotSystemTest"/> class.
		/// </summary>
		public HotspotSystemTest() {}
		
		/// <summary>
		/// Tests the setting of the walk to point.
		/// </summary>
		[UnitTest()]
		public void TestSetWalkToPoint()
		{
			// These ids are not created here; the test depends on entities that already exist in
			// the loaded scene, which the runner only loads before this suite.
			HotspotComponent hotspot = Game.EntitySystem.GetMynosComponent<HotspotComponent>(hotspotId);
			Assert.NotNull(hotspot);
			// The hotspot must start with no walk-to point, or the final check proves nothing.
			Assert.Null(hotspot.WalkToPoint);
			WalkToPointComponent point = Game.EntitySystem.GetMynosComponent<WalkToPointComponent>(walkToPointId);
			Assert.NotNull(point);
			IntIntData data = new IntIntData(hotspotId, walkToPointId);
			MynosEvent e = new MynosEvent(MynosActionType.SetWalkToPoint, data);
			Game.EventManager.FireImmediately(e);
			Assert.Equal(hotspot.WalkToPoint, point);
		}
	}
}
