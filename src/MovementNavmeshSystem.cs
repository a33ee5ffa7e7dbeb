using System.Collections.Generic;
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;

/// <summary>
/// Movement that sends entities along their NavMeshAgent; the walks without navigation and the
/// turns are MovementBasicSystem's.
/// </summary>
public class MovementNavmeshSystem : MovementBasicSystem
{
	private Dictionary<int, NavMeshAgent> agents = new Dictionary<int, NavMeshAgent>();

	public override void InitSystem(IGame game)
	{
		base.InitSystem(game);

		Game.EventManager.RegisterListener(MynosActionType.FinishedMovingOnPath, OnFinishedMovingOnPath);
	}

	/// <summary>
	/// Reports FinishedMovingOnPath for each agent that has reached its destination.
	/// </summary>
	public override void UpdateSystem(float dt)
	{
		base.UpdateSystem(dt);

		if (Game.Pause)
			return;

		List<int> arrived = new List<int>();
		foreach (KeyValuePair<int, NavMeshAgent> item in agents)
		{
			if (item.Value.remainingDistance <= item.Value.stoppingDistance)
			{
				arrived.Add(item.Key);
			}
		}
		foreach (int id in arrived)
		{
			NavMeshAgent agent = agents[id];
			agents.Remove(id);
			IntFloatVector3FData path = new IntFloatVector3FData(id, agent.remainingDistance, agent.destination.ToMynosVector());
			Game.EventManager.FireImmediately(MynosActionType.FinishedMovingOnPath, path, "MovementNavmeshSystem.UpdateSystem");
		}
	}

	/// <summary>
	/// Sends the entity's agent to the destination at the speed; a speed of 0 or less picks the
	/// walk or run speed by the distance, as walks without navigation do.
	/// </summary>
	protected void MoveToByNavmesh(int entityId, Vector3 destination, float speed, NavMeshAgent agent)
	{
		if (speed <= 0f)
		{
			speed = WalkSpeed;
			if (RunningEnabled && Vector3.Distance(agent.transform.position, destination) >= MinimumDistanceToRun)
			{
				speed = RunSpeed;
			}
		}
		agent.speed = speed;
		agent.SetDestination(destination);
		agents[entityId] = agent;

		if (!MovedEntities().Contains(entityId))
		{
			MovedEntities().Add(entityId);
		}

		Game.EventManager.QueueEvent(MynosEventType.IsMoving, entityId, "MovementNavmeshSystem.MoveToByNavmesh");
		var animation = new AnimationData
		{
			EntityId = entityId,
			AnimationName = "walk",
			Loop = true
		};
		Game.EventManager.QueueEvent(MynosActionType.PlayAnimation, animation, "MovementNavmeshSystem.MoveToByNavmesh");
	}

	protected override void OnSetPosition(MynosEvent e)
	{
		base.OnSetPosition(e);
		StopAgent(((IntVector3FData)e.EventData).Int);
	}

	protected override void OnStopEntityMovement(MynosEvent e)
	{
		base.OnStopEntityMovement(e);
		StopAgent((int)e.EventData);
	}

	protected override void OnSceneEnded(MynosEvent e)
	{
		base.OnSceneEnded(e);
		agents.Clear();
	}

	/// <summary>
	/// The arrival at the end of a path (Int the entity, Vector3F the destination): the same
	/// events as the end of a walk.
	/// </summary>
	private void OnFinishedMovingOnPath(MynosEvent e)
	{
		IntFloatVector3FData path = (IntFloatVector3FData)e.EventData;
		agents.Remove(path.Int);

		Game.EventManager.QueueEvent(MynosActionType.StopAnimation, path.Int, "MovementNavmeshSystem.OnFinishedMovingOnPath");
		Game.EventManager.QueueEvent(MynosEventType.DestinationReached, new IntVector3FData(path.Int, path.Vector3F), "MovementNavmeshSystem.OnFinishedMovingOnPath");
		Game.EventManager.QueueEvent(MynosEventType.HasStopped, path.Int, "MovementNavmeshSystem.OnFinishedMovingOnPath");
	}

	/// <summary>
	/// Stops the entity's agent, if it is walking, and its walk animation.
	/// </summary>
	private void StopAgent(int entityId)
	{
		NavMeshAgent agent;
		if (agents.TryGetValue(entityId, out agent))
		{
			agent.ResetPath();
			agents.Remove(entityId);
			Game.EventManager.FireImmediately(MynosActionType.StopAnimation, entityId, "MovementNavmeshSystem.StopAgent");
		}
	}
}
