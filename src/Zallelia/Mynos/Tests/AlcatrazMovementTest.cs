using System.Collections.Generic;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the game's movement along NavMeshAgents and the idle animations, systems the
	/// player puts on GamePrefab.
	/// </summary>
	public class AlcatrazMovementTest : PlayerGameTestCase
	{
		private List<GameObject> objects = new List<GameObject>();

		public override void TearDown()
		{
			base.TearDown();
			objects.ForEach(o => GameObject.DestroyImmediate(o));
			objects.Clear();
		}

		/// <summary>
		/// MoveTo and MoveTowardsEntity walk an agent there and report the arrival; an entity
		/// without an agent arrives at once.
		/// </summary>
		[UnitTest()]
		public void TestNavmeshMove()
		{
			GameObject walker = Entity(51, Vector3.zero);
			walker.AddComponent<NavMeshAgent>();
			GameObject goal = Entity(52, new Vector3(4f, 0f, 0f));
			List<int> arrived = new List<int>();
			Game.EventManager.RegisterListener(MynosEventType.DestinationReached, e => arrived.Add(((IntVector3FData)e.EventData).Int));

			Game.EventManager.QueueEvent(MynosActionType.MoveTo, new IntVector3FData(51, new Vector3F(0f, 0f, 3f)));
			Frames(4);
			Assert.True(walker.transform.position.z > 1f && arrived.Count == 0);
			Frames(5);
			Assert.True(walker.transform.position == new Vector3(0f, 0f, 3f) && arrived.Count == 1);
			Game.EventManager.QueueEvent(MynosActionType.MoveTowardsEntity, new IntIntData(51, 52));
			Frames(14);
			Assert.True(walker.transform.position == goal.transform.position && arrived.Count == 2);

			Game.EventManager.QueueEvent(MynosActionType.MoveTo, new IntVector3FData(52, new Vector3F(0f, 0f, 3f)));
			Game.EventManager.ProcessEvents();
			Assert.Equal(arrived[2], 52);
		}

		/// <summary>
		/// Once an animation played by PlayAnimation stops, the idle animation is asked for once.
		/// </summary>
		[UnitTest()]
		public void TestIdle()
		{
			Animation animation = Entity(53, Vector3.zero).AddComponent<Animation>();
			animation.AddClip(new AnimationClip { length = 0.25f }, "wave");
			animation.AddClip(new AnimationClip { length = 1f }, "idle");
			Game.EventManager.QueueEvent(MynosActionType.PlayAnimation, new AnimationData { EntityId = 53, AnimationName = "wave" });
			Frames(2);
			Assert.True(animation.IsPlaying("wave"));
			Frames(10);
			Assert.True(animation.IsPlaying("idle"));
			Assert.Equal(Events.FindAll(e => e.IsActionOfType(MynosActionType.PlayAnimationIdle)).Count, 1);
		}

		private GameObject Entity(int id, Vector3 position)
		{
			GameObject entity = new GameObject("Entity" + id);
			entity.AddComponent<EntityComponent>().Id = id;
			entity.transform.position = position;
			objects.Add(entity);
			Game.EntitySystem.FindComponents();
			return entity;
		}

		private void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Host.RunFrame(0.1f);
			}
		}
	}
}
