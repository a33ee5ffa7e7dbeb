/*
 * Lets the player pick up the current follower with the mouse and put it back. A Follow action
 * selects the follower, and each FollowerHit toggles between carrying and dropping it. While it is
 * carried, UpdateSystem keeps it on the mouse ray 10 units from the main camera, with its collider
 * off and no Persecutee. Dropping restores the saved position and Persecutee and queues a Follow
 * action that selects the same follower again. Hotspot hovers are forwarded as cursor changes only
 * while carrying.
 */
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

public class FollowerInteractSystem : MynosSystem {

	private const int DistanceFromCamera = 10;

    private FollowerComponent follower;
    private Vector3 lastFollowerPosition;
    private bool followerPickedUp;
    private EntityComponent followerPersecutee;

    public override void InitSystem(IGame game) {
        base.InitSystem(game);

        Game.EventManager.RegisterListener(MynosActionType.Follow, OnFollow);
        Game.EventManager.RegisterListener(MynosEventType.FollowerHit, OnPickUp);
        Game.EventManager.RegisterListener(MynosEventType.HotspotHovered, OnHotspotHovered);
    }

    public override void UpdateSystem(float dt) {
        base.UpdateSystem(dt);

        if (followerPickedUp) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // GetPoint measures the distance along the ray from the camera, so the follower stays
            // 10 units in front of it.
            follower.transform.position = ray.GetPoint(DistanceFromCamera);
        }
    }

    private void OnFollow(MynosEvent e) {
        IntIntData data = (IntIntData)e.EventData;
        // FirstInt names the follower entity; the second int is not read here.
        follower = Game.EntitySystem.GetEntity(data.FirstInt).GetComponent<FollowerComponent>();
    }

    private void OnPickUp(MynosEvent e) {
        if (follower != null) {
            if (followerPickedUp) {
                // Reverses each step of the pick-up branch in the opposite order.
                followerPickedUp = false;
                follower.collider.enabled = true;
                follower.Persecutee = followerPersecutee;
                follower.transform.position = lastFollowerPosition;

                // Needs the persecutee saved at pick-up to be non-null, since its EntityId is read
                // here.
                IntIntData data = new IntIntData(follower.EntityId, follower.Persecutee.EntityId);
                Game.EventManager.QueueEvent(MynosActionType.Follow, data);
                Game.EventManager.QueueEvent(MynosActionType.ResetCursor, null);
            }
            else {
                followerPickedUp = true;
                follower.collider.enabled = false;
                // Saved so that dropping can put the follower back where and after whom it was.
                lastFollowerPosition = follower.transform.position;
                followerPersecutee = follower.Persecutee;
                follower.Persecutee = null;

                Game.EventManager.QueueEvent(MynosActionType.ResetCursor, null);
            }
        }
    }

    private void OnHotspotHovered(MynosEvent e) {
        if (followerPickedUp) {
            // Passes the hover data on unchanged.
            Game.EventManager.QueueEvent(MynosEventType.EntityCursorChange, e.EventData);
        }
    }
}
