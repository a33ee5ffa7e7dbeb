/*
 * Builds a camera, a follower entity 54 with a collider and a persecutee entity 55. It then drives
 * a Follow action and two FollowerHit events, one frame each, to check picking the follower up and
 * putting it back. TearDown destroys the three objects the test creates.
 */
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for picking up the follower (FollowerInteractSystem, on GamePrefab).
	/// </summary>
	public class FollowerTest : PlayerGameTestCase
	{
		private GameObject camera;

		private GameObject followerObject;

		private GameObject persecutee;

		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(camera);
			GameObject.DestroyImmediate(followerObject);
			GameObject.DestroyImmediate(persecutee);
		}

		/// <summary>
		/// FollowerHit picks the follower up onto the mouse ray and the next one puts it back.
		/// </summary>
		[UnitTest()]
		public void TestPickUp()
		{
			camera = new GameObject("Main Camera", typeof(Camera));
			camera.tag = "MainCamera";
			// Puts the mouse at the screen centre, so the mouse ray runs along the camera's view
			// axis. The picked-up follower is expected at (0, 0, 10), ten units along that ray.
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
			followerObject = new GameObject("Follower", typeof(BoxCollider));
			followerObject.AddComponent<EntityComponent>().Id = 54;
			followerObject.transform.position = new Vector3(1f, 0f, 0f);
			FollowerComponent follower = followerObject.AddComponent<FollowerComponent>();
			persecutee = new GameObject("Persecutee");
			persecutee.AddComponent<EntityComponent>().Id = 55;
			persecutee.transform.position = new Vector3(2f, 0f, 0f);
			// Registers the two new EntityComponents with the entity system before any event names
			// them by id.
			Game.EntitySystem.FindComponents();

			Game.EventManager.QueueEvent(MynosActionType.Follow, new IntIntData(54, 55));
			Host.RunFrame(0.1f);
			Assert.Equal(follower.Persecutee.EntityId, 55);
			// HotspotHovered over 55 is queued in the same frame as the pick-up, and the test then
			// expects a cursor change for that entity.
			Game.EventManager.QueueEvent(MynosEventType.FollowerHit, null);
			Game.EventManager.QueueEvent(MynosEventType.HotspotHovered, 55);
			Host.RunFrame(0.1f);
			Assert.True(follower.Persecutee == null && !follower.collider.enabled);
			Assert.True(followerObject.transform.position == new Vector3(0f, 0f, 10f));
			Assert.True(Handled(MynosEventType.EntityCursorChange, 55));
			// The second FollowerHit puts the follower back at (1, 0, 0) with its collider on. The
			// count of two Follow actions means following was issued again besides the test's own.
			Game.EventManager.QueueEvent(MynosEventType.FollowerHit, null);
			Host.RunFrame(0.1f);
			Assert.True(followerObject.transform.position == new Vector3(1f, 0f, 0f) && follower.collider.enabled);
			Assert.Equal(Events.FindAll(e => e.IsActionOfType(MynosActionType.Follow)).Count, 2);
		}
	}
}
