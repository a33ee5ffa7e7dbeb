/*
 * Tracks local-item interactions by listening for four action types, updating LocalItemComponent
 * fields on the entities they name, and storing pick-up details in reserved integer variables.
 * InitSystem must run before any event arrives, because it obtains the VariableSystem the handlers
 * write to and seeds five reserved variables with the empty sentinel. A pick-up writes its entity
 * and hotspot into those variables before queueing LocalItemPickedUp, so that event's listeners
 * read them from the variable store.
 */
namespace Zallelia.Mynos.Systems.Defaults {
  using UnityEngine;
  using Zallelia.Mynos;
  using Zallelia.Mynos.EventData;
  using Zallelia.Mynos.Systems;
  using Zallelia.Mynos.Triggers;

  public class LocalItemInteractionSystem : MynosSystem {

		/// <summary>
		/// Sentinel written into the reserved integer variables and targetHotSpot to mean that no
		/// value is set.
		/// </summary>
		public const int variableEmptyValue = -1;

		private VariableSystem variableSystem;
		private int targetHotSpot = variableEmptyValue;

		public override void InitSystem(IGame game) {
			base.InitSystem (game);

			variableSystem = Game.GetComponent<VariableSystem> ();

			Game.EventManager.RegisterListener (MynosActionType.WalkNonBlocking, new EventManager.EventDelegate (OnSetWalkToPoint));
			Game.EventManager.RegisterListener (MynosActionType.SetLocalItemReachable, new EventManager.EventDelegate (OnSetLocalItemReachable));
			Game.EventManager.RegisterListener (MynosActionType.PickUpLocalItem, new EventManager.EventDelegate(OnPickUpLocalItem));
			Game.EventManager.RegisterListener (MynosActionType.SetLocalItemHotSpotInteraction, new EventManager.EventDelegate (OnSetLocalItemHotspotInteraction));

			// Seeding every reserved variable means readers find the sentinel rather than a
			// missing variable before any interaction.
			variableSystem.SetIntValue(ReservedVariable.LocalItemActionCurrent.ToString(), variableEmptyValue);
			variableSystem.SetIntValue(ReservedVariable.LocalItemEntityId.ToString(), variableEmptyValue);
			variableSystem.SetIntValue(ReservedVariable.LocalItemTargetHotSpot.ToString(), variableEmptyValue);
			variableSystem.SetIntValue(ReservedVariable.LocalItemDetectedVerb.ToString(), variableEmptyValue);
			variableSystem.SetIntValue(ReservedVariable.LocalItemVerbInteraction.ToString(), variableEmptyValue);

		}

		private void OnSetWalkToPoint(MynosEvent e) {
			IntIntData eventData = (IntIntData)e.EventData;

			// FirstInt names the local item entity and SecondInt names the walk-to-point entity.
			LocalItemComponent localItem = Game.EntitySystem.GetMynosComponent<LocalItemComponent> (eventData.FirstInt);
			WalkToPointComponent targetPoint = Game.EntitySystem.GetMynosComponent<WalkToPointComponent> (eventData.SecondInt);

			localItem.WalkToPoint = targetPoint;
		}

		private void OnSetLocalItemReachable(MynosEvent e) {
			IntBoolData eventData = (IntBoolData)e.EventData;

			LocalItemComponent localItem = Game.EntitySystem.GetMynosComponent<LocalItemComponent> (eventData.Int);

			// An entity without a LocalItemComponent leaves the event with no effect.
			if (localItem != null) {
				localItem.ReachAbleLocalItem = eventData.Bool;
			}
		}

		void OnSetLocalItemHotspotInteraction (MynosEvent e) {
			// The event data is unboxed directly as an int, not read from a data object.
			int hotspotId = (int)e.EventData;

			variableSystem.SetIntValue(ReservedVariable.LocalItemVerbInteraction.ToString(), hotspotId);
		}

		private void OnPickUpLocalItem(MynosEvent e) {
			IntIntData eventData = (IntIntData)e.EventData;
			int entityId = eventData.FirstInt;
			LocalItemComponent localItem = Game.EntitySystem.GetMynosComponent<LocalItemComponent> (entityId);

			targetHotSpot = eventData.SecondInt;

			// handle bringing the item into the inventory over here, starting by sending a message with the correct variable values
			variableSystem.SetIntValue(ReservedVariable.LocalItemEntityId.ToString(), localItem.EntityId);
			variableSystem.SetIntValue(ReservedVariable.LocalItemTargetHotSpot.ToString(), targetHotSpot);

			// The variables are set before queueing so listeners see this item; the current action
			// is reset right after, so it already reads -1 when the queued event is handled.
			Game.EventManager.QueueEvent (MynosEventType.LocalItemPickedUp);

			// reset
			variableSystem.SetIntValue(ReservedVariable.LocalItemActionCurrent.ToString(), variableEmptyValue);
		}
  }
}
