using System.Collections.Generic;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for walking and turning without navigation (the default MovementBasicSystem), and the
	/// record of the walk that SceneSystem keeps.
	/// </summary>
	public class MovementTest : MynosTestCase
	{
		private GameObject walker;

		private GameObject goal;

		private List<object> events = new List<object>();

		public override void SetUp()
		{
			// A level load that an earlier test asked for ends with the next frame, destroying
			// what is in the scene, so it ends before this test builds its objects.
			Host.RunFrame(0f);
			base.SetUp();
			walker = new GameObject("Walker");
			walker.AddComponent<EntityComponent>().Id = 41;
			walker.AddComponent<Animation>();
			goal = new GameObject("Goal");
			goal.AddComponent<EntityComponent>().Id = 42;
			goal.transform.position = new Vector3(4f, 0f, 0f);
			goal.transform.rotation = Quaternion.Euler(0f, 350f, 0f);
			Game.EntitySystem.FindComponents();
			events.Clear();
			Game.EventManager.RegisterListener(e => events.Add(e.EventType));
		}

		public override void TearDown()
		{
			base.TearDown();
			GameObject.DestroyImmediate(walker);
			GameObject.DestroyImmediate(goal);
		}

		/// <summary>
		/// A walk turns to face the goal, then goes there at the walk speed set; SetPosition stops a walk.
		/// </summary>
		[UnitTest()]
		public void TestWalk()
		{
			Game.EventManager.QueueEvent(MynosActionType.SetCharacterWalkSpeed, 2f);
			Game.EventManager.QueueEvent(MynosActionType.MoveTowardsEntityWithoutNav, new IntIntFloatData { FirstInt = 41, SecondInt = 42 });
			Frames(3);
			Assert.True(walker.transform.position == Vector3.zero);
			Frames(7);
			Assert.True(walker.transform.position.x > 0.6f && walker.transform.position.x < 1.2f);
			Frames(20);
			Assert.True(walker.transform.position == goal.transform.position);
			Assert.Equal(Yaw(), 90);
			Assert.True(events.Contains(MynosEventType.IsMoving) && events.Contains(MynosEventType.HasStopped));
			Assert.True(events.Contains(MynosEventType.DestinationReached) && events.Contains(MynosActionType.StopAnimation));

			Game.EventManager.QueueEvent(MynosActionType.MoveToWithoutNav, new IntFloatVector3FData(41, 1f, new Vector3F(8f, 0f, 0f)));
			Frames(3);
			Game.EventManager.QueueEvent(MynosActionType.SetPosition, new IntVector3FData(41, new Vector3F(4f, 0f, 0f)));
			Frames(3);
			Assert.True(walker.transform.position == goal.transform.position);
		}

		/// <summary>
		/// RotateTo, RotateToId and RotateTheSameAsId turn the shorter way and report the end.
		/// </summary>
		[UnitTest()]
		public void TestTurn()
		{
			Game.EventManager.QueueEvent(MynosActionType.RotateTo, new IntVector3FData(41, new Vector3F(0f, -90f, 0f)));
			Frames(1);
			Assert.True(walker.transform.eulerAngles.y > 300f);
			Frames(5);
			Assert.Equal(Yaw(), 270);
			Assert.True(events.Contains(MynosEventType.RotateToFinished));
			Game.EventManager.QueueEvent(MynosActionType.RotateToId, new IntIntVector3FData { FirstInt = 41, SecondInt = 42, Vector3F = new Vector3F() });
			Frames(6);
			Assert.Equal(Yaw(), 90);
			Game.EventManager.QueueEvent(MynosActionType.RotateTheSameAsId, new IntIntVector3FData { FirstInt = 41, SecondInt = 42, Vector3F = new Vector3F() });
			Frames(6);
			Assert.Equal(Yaw(), 350);
		}

		/// <summary>
		/// A walk that already faces its goal plays the walk animation.
		/// </summary>
		[UnitTest()]
		public void TestWalkAhead()
		{
			Game.EventManager.QueueEvent(MynosActionType.MoveToWithoutNav, new IntFloatVector3FData(41, 1f, new Vector3F(0f, 0f, 2f)));
			Frames(2);
			Assert.True(events.Contains(MynosActionType.PlayAnimation));
		}

		/// <summary>
		/// A walk of an entity that does not exist, or is destroyed on its way, stops no other turn.
		/// </summary>
		[UnitTest()]
		public void TestMissingWalker()
		{
			Game.EventManager.QueueEvent(MynosActionType.MoveToWithoutNav, new IntFloatVector3FData(99, 1f, new Vector3F(8f, 0f, 0f)));
			Game.EventManager.QueueEvent(MynosActionType.RotateTo, new IntVector3FData(41, new Vector3F(0f, -90f, 0f)));
			Frames(1);
			Assert.True(walker.transform.eulerAngles.y > 300f);
			Game.EventManager.QueueEvent(MynosActionType.MoveToWithoutNav, new IntFloatVector3FData(42, 1f, new Vector3F(8f, 0f, 0f)));
			Frames(1);
			Game.EventManager.QueueEvent(MynosActionType.DestroyEntity, 42);
			Game.EventManager.QueueEvent(MynosActionType.RotateTo, new IntVector3FData(41, new Vector3F(0f, 0f, 0f)));
			Frames(6);
			Assert.Equal(Yaw(), 0);
		}

		/// <summary>
		/// After a walk, ChangeScene records the walker's position and rotation in the history of
		/// the scene left.
		/// </summary>
		[UnitTest()]
		public void TestMovedCharactersRecorded()
		{
			Game.EventManager.QueueEvent(MynosActionType.MoveTowardsEntityWithoutNav, new IntIntFloatData { FirstInt = 41, SecondInt = 42, FloatValue = 10f });
			Frames(8);
			SceneSystem scenes = Game.SystemManager.GetSystem<SceneSystem>();
			Game.EventManager.QueueEvent(MynosActionType.ChangeScene, "UnitTestScene2");
			Game.EventManager.ProcessEvents();
			List<string> saved = new List<string>();
			foreach (MynosEvent e in scenes.ActionHistory.SceneActions(scenes.CurrentScene))
			{
				IntVector3FData data = e.EventData as IntVector3FData;
				if (data != null && data.Int == 41)
				{
					saved.Add(e.EventType + " " + System.Math.Round(data.Vector3F.X) + " " + System.Math.Round(data.Vector3F.Y));
				}
			}
			Assert.True(saved.Contains("SetPosition 4 0") && saved.Contains("SetRotation 0 90"));
		}

		private int Yaw()
		{
			return (int)System.Math.Round(walker.transform.eulerAngles.y);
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
