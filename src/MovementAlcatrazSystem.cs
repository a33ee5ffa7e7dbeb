/*
 * Moves entities with a NavMeshAgent for move-to-position and move-towards-entity events, using
 * the agent found on the entity or any of its children. An entity without an agent does not move.
 * Instead, a finished-moving-on-path action is fired at once with the entity id, the target
 * position and zero, reporting the move as done at the target.
 */
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;

/// <summary>
/// Movement of entities in main characters game, uses NavMeshAgents.
/// </summary>
internal class MovementAlcatrazSystem : MovementNavmeshSystem
{
	public MovementAlcatrazSystem ()
	{
	
	}
	
	protected override void OnMoveTo(MynosEvent e)
    {
        IntVector3FData entityData = (IntVector3FData)e.EventData;

        int entityId = entityData.Int;
        GameObject entity = Game.EntitySystem.GetEntity(entityId);
		// Searches the entity and its children; the first agent found drives the move.
		NavMeshAgent agent = entity.GetComponentInChildren<NavMeshAgent>();
		if(agent != null)
		{
        	MoveToByNavmesh(entityId, entityData.Vector3F.ToUnityVector(), 0.0f, agent);
		}
		else
		{
			// Carries the same target position the move would have used, so anything handling the
			// finished action sees the intended destination.
			IntFloatVector3FData fakePath = new IntFloatVector3FData();
			fakePath.Int = entityId;
			fakePath.Vector3F = entityData.Vector3F;
			fakePath.Float = 0.0f;
			Game.EventManager.FireImmediately(MynosActionType.FinishedMovingOnPath, fakePath);
		}
    }

    protected override void OnMoveTowardsEntity(MynosEvent e)
    {
        IntIntData data = (IntIntData)e.EventData;
        // The target is the other entity's position at the time of this event; the value passed on
        // is a copy and does not follow later movement.
        Vector3 targetPosition = Game.EntitySystem.GetEntity(data.SecondInt).transform.position;
        int entityId = data.FirstInt;
        GameObject entity = Game.EntitySystem.GetEntity(entityId);
		NavMeshAgent agent = entity.GetComponentInChildren<NavMeshAgent>();
		if(agent != null)
		{
        	MoveToByNavmesh(entityId, targetPosition, 0.0f, agent);
		}
		else
		{
			IntFloatVector3FData fakePath = new IntFloatVector3FData();
			fakePath.Int = entityId;
			fakePath.Vector3F = targetPosition.ToMynosVector();
			fakePath.Float = 0.0f;
			Game.EventManager.FireImmediately(MynosActionType.FinishedMovingOnPath, fakePath);
		}
    }
}
