using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the AnimationSystem.
	/// </summary>
	public class AnimationSystemTest : MynosTestCase
	{
		/// <summary>
		/// Id of the test entity.
		/// </summary>
		private int entityId = 33;
		
		/// <summary>
		/// GameObject for the test entity.
		/// </summary>
		private GameObject entityObject;
		
		/// <summary>
		/// The animation of the test entity, on a child of it.
		/// </summary>
		private Animation animation;
		
		/// <summary>
		/// Prepare the test: an entity with a walk and an idle clip.
		/// </summary>
		public override void SetUp()
		{
			base.SetUp();
			entityObject = new GameObject("Entity");
			entityObject.AddComponent<EntityComponent>().Id = entityId;
			GameObject body = new GameObject("Body");
			body.transform.parent = entityObject.transform;
			animation = body.AddComponent<Animation>();
			animation.AddClip(new AnimationClip() { length = 1f }, "walk");
			animation.AddClip(new AnimationClip() { length = 1f }, "idle");
			Game.EntitySystem.FindComponents();
		}
		
		/// <summary>
		/// Clean up.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(entityObject);
		}
		
		/// <summary>
		/// Tests playing an animation, the idle animation, and stopping.
		/// </summary>
		[UnitTest()]
		public void TestPlayIdleAndStop()
		{
			AnimationData data = new AnimationData() { EntityId = entityId, AnimationName = "walk", Loop = true };
			Game.EventManager.QueueEvent(MynosActionType.PlayAnimation, data);
			Game.EventManager.ProcessEvents();
			Assert.True(animation.IsPlaying("walk"));
			
			// The idle animation replaces the walk.
			Game.EventManager.FireImmediately(MynosActionType.PlayAnimationIdle, entityId);
			Assert.True(animation.IsPlaying("idle"));
			Assert.False(animation.IsPlaying("walk"));
			
			Game.EventManager.FireImmediately(MynosActionType.StopAnimation, entityId);
			Assert.False(animation.isPlaying);
		}
	}
}
