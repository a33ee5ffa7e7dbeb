using UnityEngine;
using SharpUnit;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the LocalItemInteractionSystem on a scene item that the test builds.
	/// </summary>
	public class LocalItemInteractionSystemTest : MynosTestCase
	{
		private GameObject itemObject;

		private GameObject pointObject;

		/// <summary>
		/// Builds a scene item and a walk-to point before the game, so the game finds them.
		/// </summary>
		public override void SetUp()
		{
			itemObject = new GameObject("LocalItem");
			itemObject.AddComponent<LocalItemComponent>().Id = 601;
			pointObject = new GameObject("WalkToPoint");
			pointObject.AddComponent<WalkToPointComponent>().Id = 602;
			base.SetUp();
		}

		/// <summary>
		/// Clean up.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(itemObject);
			GameObject.DestroyImmediate(pointObject);
		}

		/// <summary>
		/// The item's point, reachability, pickup and verb interaction, from variables at -1.
		/// </summary>
		[UnitTest()]
		public void TestLocalItemActions()
		{
			LocalItemComponent item = itemObject.GetComponent<LocalItemComponent>();
			Assert.Equal(-1, Game.VariableSystem.GetIntValue(ReservedVariable.LocalItemEntityId.ToString()));
			Assert.Equal(-1, Game.VariableSystem.GetIntValue(ReservedVariable.LocalItemTargetHotSpot.ToString()));
			bool pickedUp = false;
			Game.EventManager.RegisterListener(MynosEventType.LocalItemPickedUp, e => pickedUp = true);
			Game.EventManager.QueueEvent(MynosActionType.WalkNonBlocking, new IntIntData(601, 602));
			Game.EventManager.QueueEvent(MynosActionType.SetLocalItemReachable, new IntBoolData(601, false));
			Game.EventManager.QueueEvent(MynosActionType.PickUpLocalItem, new IntIntData(601, 77));
			Game.EventManager.QueueEvent(MynosActionType.SetLocalItemHotSpotInteraction, 5);
			Game.EventManager.ProcessEvents();
			Assert.Equal(pointObject.GetComponent<WalkToPointComponent>(), item.WalkToPoint);
			Assert.False(item.ReachAbleLocalItem);
			Assert.True(pickedUp);
			Assert.Equal(601, Game.VariableSystem.GetIntValue(ReservedVariable.LocalItemEntityId.ToString()));
			Assert.Equal(77, Game.VariableSystem.GetIntValue(ReservedVariable.LocalItemTargetHotSpot.ToString()));
			Assert.Equal(5, Game.VariableSystem.GetIntValue(ReservedVariable.LocalItemVerbInteraction.ToString()));
		}
	}
}
