/*
 * Responds to two events registered in InitSystem: one links a hotspot component to a
 * walk-to-point component, and the other sets whether a hotspot is reachable. Each handler looks
 * up the components through Game.EntitySystem by the integers in the event payload.
 */
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using UnityEngine;

public class HotspotSystem : MynosSystem
{
    public HotspotSystem()
    {

    }

    public override void InitSystem(IGame game)
    {
        base.InitSystem(game);

        Game.EventManager.RegisterListener(MynosActionType.SetWalkToPoint, OnSetWalkToPoint);
        Game.EventManager.RegisterListener(MynosActionType.SetHotspotReachable, OnSetHotspotReachable);
    }

    private void OnSetWalkToPoint(MynosEvent e)
    {
        IntIntData eventData = (IntIntData)e.EventData;
        // The first int selects the hotspot, and the second selects the walk-to-point component
        // stored on it.
        HotspotComponent hotspotComponent = Game.EntitySystem.GetMynosComponent<HotspotComponent>(eventData.FirstInt);
        WalkToPointComponent walkToPointComponent = Game.EntitySystem.GetMynosComponent<WalkToPointComponent>(eventData.SecondInt);
        hotspotComponent.WalkToPoint = walkToPointComponent;
    }

    private void OnSetHotspotReachable(MynosEvent e)
    {
        IntBoolData eventData = (IntBoolData)e.EventData;
        HotspotComponent hotspotComponent = Game.EntitySystem.GetMynosComponent<HotspotComponent>(eventData.Int);
        hotspotComponent.ReachAbleHotspot = eventData.Bool;
    }
}
