/*
 * Moves entities toward destinations and turns them to a target yaw, one frame at a time, in
 * response to actions and events from the event manager. MoveEntity records a move per entity
 * (speed and destination) and its start position, then queues a walk animation, an IsMoving event
 * and a RotateTo action back through the event manager. UpdateSystem turns each entity toward its
 * yaw and only advances an entity's move once it has no turn pending; on arrival it queues
 * StopAnimation, DestinationReached and HasStopped and then stops the move. The stored start
 * position marks an entity as mid-move, so finishing a turn while walking does not stop its
 * animation. Stop actions, scene end and cutscene skip clear these records through
 * StopMovingEntity or directly.
 */
using Zallelia.Mynos;
using Zallelia.Mynos.Dialogues;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;
using Zallelia.Mynos.Math;
using Zallelia.Mynos.Triggers;
using Zallelia.Mynos.Util;
using UnityEngine;

using System.Collections.Generic;

    /// <summary>
    /// Implements IMovementSystem on top of MynosSystem; all state is per entity id and lives in
    /// the four collections below, filled by the event handlers and drained by UpdateSystem and
    /// StopMovingEntity.
    /// </summary>
    public class MovementBasicSystem : MynosSystem, IMovementSystem
    {
        /// <summary>
        /// Every id given a move since the last SceneEnded, added once per id and not removed when
        /// the move ends; MovedEntities hands out this same list.
        /// </summary>
        private List<int> movedEntities = new List<int>();
        /// <summary>
        /// Active moves keyed by entity id; the value carries the id again, the speed in units per
        /// second and the destination, and is dropped on arrival or by StopMovingEntity.
        /// </summary>
        private Dictionary<int, IntFloatVector3FData> movingEntities = new Dictionary<int, IntFloatVector3FData>();
        /// <summary>
        /// Where each active move began; OnRotateToFinished uses the presence of an entry to tell a
        /// turn made while moving from a standalone turn.
        /// </summary>
        private Dictionary<int, Vector3F> movingEntitiesStartPositions = new Dictionary<int, Vector3F>();
        /// <summary>
        /// Turns in progress keyed by entity id; a new RotateTo for the same id replaces the old
        /// turn rather than waiting for it.
        /// </summary>
        private Dictionary<int, RotatingEntityData> rotatingEntities = new Dictionary<int, RotatingEntityData>();

        /// <summary>
        /// Per-turn state in degrees: Difference is the signed shortest turn in the range -180 to
        /// 180, and RemainingAngle counts its absolute value down to zero as frames apply steps.
        /// </summary>
        private class RotatingEntityData
        {
            public RotatingEntityData() { }
            public float CurrentRotation { get; set; }
            public float FinalRotation { get; set; }
            public float Difference { get; set; }
            public float Speed { get; set; }
            public float RemainingAngle { get; set; }
        }

        /// <summary>
        /// Default speed for moves whose requested speed is zero or below, in units per second.
        /// </summary>
        private float walkSpeed = 5f;

        protected float WalkSpeed
        {
            get { return this.walkSpeed; }
        }

        /// <summary>
        /// Used instead of walkSpeed when running is enabled and the move covers at least
        /// minimumDistanceToRun.
        /// </summary>
        private float runSpeed = 10f;

        protected float RunSpeed
        {
            get { return this.runSpeed; }
        }

        private float minimumDistanceToRun = 100f;

        protected float MinimumDistanceToRun
        {
            get { return this.minimumDistanceToRun; }
        }

        private bool runningEnabled = true;

        protected bool RunningEnabled
        {
            get { return this.runningEnabled; }
        }

        /// <summary>
        /// Fallback turn rate for RotateTo requests whose speed is zero or below; a turn takes
        /// about 1 / speed seconds whatever its angle, as traced in UpdateSystem.
        /// </summary>
        private float rotateSpeed = 3f;

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later additions and the
        /// clearing on SceneEnded.
        /// </summary>
        public List<int> MovedEntities()
        {
            return this.movedEntities;
        }

        public float RotateSpeed {
            get { return this.rotateSpeed; }
            set { this.rotateSpeed = value; }
        }

        /// <summary>
        /// Subscribes the handlers; RotateToFinished is also queued by this system in UpdateSystem,
        /// so it listens to its own completions.
        /// </summary>
        public override void InitSystem(IGame game)
        {
            base.InitSystem(game);

            Game.EventManager.RegisterListener(MynosActionType.MoveTo, OnMoveTo);
            Game.EventManager.RegisterListener(MynosActionType.MoveToWithoutNav, OnMoveToWithoutNav);
            Game.EventManager.RegisterListener(MynosActionType.MoveTowardsEntity, OnMoveTowardsEntity);
            Game.EventManager.RegisterListener(MynosActionType.MoveTowardsEntityWithoutNav, OnMoveTowardsEntityWithoutNav);
            Game.EventManager.RegisterListener(MynosActionType.RotateTo, OnRotateTo);
            Game.EventManager.RegisterListener(MynosActionType.RotateToId, OnRotateToId);
            Game.EventManager.RegisterListener(MynosActionType.RotateTheSameAsId, OnRotateTheSameAsId);
            Game.EventManager.RegisterListener(MynosEventType.RotateToFinished, OnRotateToFinished);
            Game.EventManager.RegisterListener(MynosActionType.SetPosition, OnSetPosition);
            Game.EventManager.RegisterListener(MynosActionType.SetPositionByEntity, OnSetPositionByEntity);
            Game.EventManager.RegisterListener(MynosActionType.StopEntityMovement, OnStopEntityMovement);
            Game.EventManager.RegisterListener(MynosEventType.SceneEnded, OnSceneEnded);
            Game.EventManager.RegisterListener(MynosActionType.SkipCutscene, OnSkipCutscene);
            Game.EventManager.RegisterListener(MynosActionType.RootCharacterInPlace, OnRootCharacterInPlace);
            Game.EventManager.RegisterListener(MynosActionType.SetCharacterWalkSpeed, OnSetCharacterWalkSpeed);
            Game.EventManager.RegisterListener(MynosActionType.SetCharacterRunSpeed, OnSetCharacterRunSpeed);
            Game.EventManager.RegisterListener(MynosActionType.SetCharacterRunDistance, OnSetCharacterRunDistance);
            Game.EventManager.RegisterListener(MynosActionType.EnableRunningMovement, OnEnableRunningMovement);

        }

        /// <summary>
        /// Advances all moves, then all turns, by one frame of dt seconds, and applies the
        /// collected removals after both loops so neither dictionary is changed while it is being
        /// enumerated.
        /// </summary>
        public override void UpdateSystem(float dt)
        {
            base.UpdateSystem(dt);

            // While paused nothing advances, so a move or turn resumes from where it stood.
            if (Game.Pause)
                return;

            var stopMovementIds = new List<int>();
            foreach (var movingData in movingEntities.Values)
            {
                int entityId = movingData.Int;
                float destinationSpeed = movingData.Float;
                Vector3F destination = movingData.Vector3F;

                if (!rotatingEntities.ContainsKey(entityId)) // Only moves if has stopped rotating
                {
                    var entity = Game.EntitySystem.GetEntity(entityId);
                    // An entity that no longer exists stops moving, as it is dropped from rotation.
                    if (entity == null)
                    {
                        stopMovementIds.Add(entityId);
                        continue;
                    }
                    var entityTransform = entity.transform;
                    Vector3 entityPosition = entityTransform.position;
                    var destinationPosition = destination.ToUnityVector();
                    var direction = destinationPosition - entityPosition;

                    // Step length is speed times dt: speed 5 and dt 0.02 give 0.1 units; if only
                    // 0.05 units remain, the step is clamped to the remaining direction so the
                    // entity lands on the destination instead of overshooting.
                    var movementVector = direction.normalized * dt * destinationSpeed;
                    if (movementVector.magnitude > direction.magnitude)
                    {
                        movementVector = direction;
                    }

                    var finalPosition = entityPosition + movementVector;

                    // After the clamp movementVector is exactly direction, so this detects
                    // arrival; Unity's Vector3 == is an approximate comparison, so a step that
                    // ends within a tiny margin also counts.
                    if (movementVector == direction)
                    {
                        stopMovementIds.Add(entityId);

                        // Entity fully arrived at destination
                        Game.EventManager.QueueEvent(MynosActionType.StopAnimation, entityId, "MovementBasicSystem.UpdateSystem");
                        Game.EventManager.QueueEvent(MynosEventType.DestinationReached, new IntVector3FData(entityId, destination), "MovementBasicSystem.UpdateSystem");
                        Game.EventManager.QueueEvent(MynosEventType.HasStopped, entityId, "MovementBasicSystem.UpdateSystem");
                    }

                    // The position is still written on the arrival frame; the move itself is only
                    // removed after the loops.
                    entityTransform.position = finalPosition;
                }
            }

            var rotationsEnded = new List<int>();
            foreach (KeyValuePair<int, RotatingEntityData> item in rotatingEntities)
            {
                var rotatingData = item.Value;
                int entityId = item.Key;

                var entity = Game.EntitySystem.GetEntity(entityId);
                if (entity == null)
                {
                    rotationsEnded.Add(entityId);
                    continue;
                }
                var entityTransform = entity.transform;
                // Only Y (yaw) is changed below; X and Z are read back so they survive when the
                // rotation is rebuilt.
                Vector3F entityRotation = new Vector3F(entityTransform.rotation.eulerAngles.x,
                    entityTransform.rotation.eulerAngles.y, entityTransform.rotation.eulerAngles.z);
                float rotatingSpeed = rotatingData.Speed;

                // A target equal to the start yaw has nothing to turn, so the else branch finishes
                // it at once.
                if (rotatingData.FinalRotation != rotatingData.CurrentRotation)
                {
                    // Difference is the whole turn, so each frame covers speed*dt of it:
                    // Difference 90, speed 3 and dt 0.02 give 5.4 degrees per frame, about 17
                    // frames or roughly 1/3 second.
                    var rotationStep = rotatingData.Difference * dt * rotatingSpeed;
                    entityRotation.Y += rotationStep;

                    rotatingData.RemainingAngle -= Mathf.Abs(rotationStep);
                    // Once the summed steps pass the whole turn, the yaw snaps to FinalRotation,
                    // hiding the overshoot of the last step.
                    if (rotatingData.RemainingAngle <= 0)
                    {
                        entityRotation.Y = rotatingData.FinalRotation;

                        entity.transform.rotation = Quaternion.Euler(entityRotation.ToUnityVector());

                        rotationsEnded.Add(entityId);
                        Game.EventManager.QueueEvent(MynosEventType.RotateToFinished, entityId, "MovementBasicSystem.UpdateSystem");
                    }

                    // Keeping CurrentRotation in step with the yaw is what the != test above
                    // compares; the yaw may leave 0 to 360 after adding a step, which
                    // Quaternion.Euler accepts.
                    rotatingData.CurrentRotation = entityRotation.Y;
                }
                else
                {
                    rotationsEnded.Add(entityId);
                    Game.EventManager.QueueEvent(MynosEventType.RotateToFinished, entityId, "MovementBasicSystem.UpdateSystem");
                }

                // The rotation is written every frame, including the finishing frame where it was
                // already set.
                entity.transform.rotation = Quaternion.Euler(entityRotation.ToUnityVector());
            }

            //delete the ended rotations from the list
            foreach (int stopRotationId in rotationsEnded)
            {
                rotatingEntities.Remove(stopRotationId);
            }

            // Movement stops run after rotation cleanup so queued arrival events are already in
            // place when StopAnimation fires immediately inside StopMovingEntity.
            foreach (int id in stopMovementIds)
            {
                StopMovingEntity(id);
            }

        }

        /// <summary>
        /// True from MoveEntity until arrival or StopMovingEntity, regardless of any turn still
        /// pending.
        /// </summary>
        public virtual bool IsMoving(int entityId)
        {
            return movingEntities.ContainsKey(entityId);
        }

        #region Events
        /// <summary>
        /// Nav-style move: passing speed 0 lets MoveEntity choose walk or run speed from the
        /// distance.
        /// </summary>
        protected virtual void OnMoveTo(MynosEvent e)
        {
            IntVector3FData eventData = (IntVector3FData)e.EventData;
            int entityId = eventData.Int;
            Vector3F destination = eventData.Vector3F;

            GameObject entityObject = Game.EntitySystem.GetEntity(entityId);
            if (entityObject != null)
            {
                MoveEntity(entityId, 0f, destination);
            }
        }

        /// <summary>
        /// The given speed is used as is when positive; zero or below still falls back to the walk
        /// or run choice in MoveEntity.
        /// </summary>
        private void OnMoveToWithoutNav(MynosEvent e)
        {
            IntFloatVector3FData eventData = (IntFloatVector3FData)e.EventData;
            int entityId = eventData.Int;
            float destinationSpeed = eventData.Float;
            Vector3F destination = eventData.Vector3F;

            MoveEntity(entityId, destinationSpeed, destination);
        }

        /// <summary>
        /// The destination is the goal's position when the event is handled; later motion of the
        /// goal is not followed.
        /// </summary>
        protected virtual void OnMoveTowardsEntity(MynosEvent e)
        {
            IntIntData eventData = (IntIntData)e.EventData;
            int originId = eventData.FirstInt;
            int goalId = eventData.SecondInt;

            GameObject goal = Game.EntitySystem.GetEntity(goalId);
            if (goal != null)
            {
                var destination = new Vector3F(goal.transform.position.x, goal.transform.position.y, goal.transform.position.z);
                MoveEntity(originId, 0f, destination);
            }
        }

        /// <summary>
        /// Same as OnMoveTowardsEntity but with a forced speed, which still falls back to walk or
        /// run when zero or below.
        /// </summary>
        private void OnMoveTowardsEntityWithoutNav(MynosEvent e)
        {
            IntIntFloatData eventData = (IntIntFloatData)e.EventData;
            int originId = eventData.FirstInt;
            int goalId = eventData.SecondInt;
            float speed = eventData.FloatValue;

            GameObject goal = Game.EntitySystem.GetEntity(goalId);
            if (goal != null)
            {
                var destination = new Vector3F(goal.transform.position.x, goal.transform.position.y, goal.transform.position.z);
                MoveEntity(originId, speed, destination);
            }
        }

        private void OnRotateTo(MynosEvent e)
        {
            IntVector3FData eventData = (IntVector3FData)e.EventData;
            int entityId = eventData.Int;
            float rotation = eventData.Vector3F.Y;
            // The speed travels in X and the target yaw in Y of the vector, matching what
            // MoveEntity queues in RotateTo.
            float speed = eventData.Vector3F.X;

            // A speed of zero or below falls back to rotateSpeed inside RotateTo.
            RotateTo(entityId, rotation, speed);
        }

        private void OnRotateToId(MynosEvent e)
        {
            IntIntVector3FData eventData = (IntIntVector3FData)e.EventData;
            int entityId = eventData.FirstInt;

            // The target yaw is the Y component of PositionSystem.Looking for the two ids; the
            // speed again comes from X of the vector.
            var rotation = PositionSystem.Looking(Game, eventData.FirstInt, eventData.SecondInt).Y;
            float speed = eventData.Vector3F.X;

            this.RotateTo(entityId, rotation, speed);
        }

        private void OnRotateTheSameAsId(MynosEvent e)
        {
            IntIntVector3FData eventData = (IntIntVector3FData)e.EventData;
            int entityId = eventData.FirstInt;

            // Copies the other entity's current yaw, so the turn ends facing the way that entity
            // faced when the event was handled.
            var rotation = Game.EntitySystem.GetEntity(eventData.SecondInt).transform.rotation.eulerAngles.y;
            float speed = eventData.Vector3F.X;

            RotateTo(entityId, rotation, speed);
        }

        /// <summary>
        /// Stops the animation after a standalone turn; an entity with a recorded start position is
        /// mid-move and keeps walking, otherwise StopAnimation fires unless a clip other than idle,
        /// run or walk is playing, and it also fires if that check throws.
        /// </summary>
        private void OnRotateToFinished(MynosEvent e)
        {
            int id = (int)e.EventData;

            if (!movingEntitiesStartPositions.ContainsKey(id))
            {
                try
                {
                    string[] checkedAnimations = new string[] { "idle", "run", "walk" };
                    if (!CheckIfAnimationIsOtherThan(id, checkedAnimations))
                    {
                        Game.EventManager.FireImmediately(MynosActionType.StopAnimation, id, "MovementBasicSystem.OnRotateToFinished");
                    }
                }
                catch
                {
                    Game.EventManager.FireImmediately(MynosActionType.StopAnimation, id, "MovementBasicSystem.OnRotateToFinished");
                }
            }
        }

        /// <summary>
        /// This system only cancels any move here; it does not change the position itself.
        /// </summary>
        protected virtual void OnSetPosition(MynosEvent e)
        {
            IntVector3FData eventData = (IntVector3FData)e.EventData;
            int entityId = eventData.Int;

            StopMovingEntity(entityId);
        }

        /// <summary>
        /// As with OnSetPosition, only the move is cancelled; the second id plays no part here.
        /// </summary>
        protected virtual void OnSetPositionByEntity(MynosEvent e)
        {
            IntIntData eventData = (IntIntData)e.EventData;
            int entityId = eventData.FirstInt;

            StopMovingEntity(entityId);
        }

        protected virtual void OnStopEntityMovement(MynosEvent e)
        {
            int entityId = (int)e.EventData;
            StopMovingEntity(entityId);
        }

        /// <summary>
        /// Drops all moves, start positions and the moved-id list without firing StopAnimation for
        /// the entities that were moving.
        /// </summary>
        protected virtual void OnSceneEnded(MynosEvent e)
        {
            this.movedEntities.Clear();
            this.movingEntities.Clear();
            this.movingEntitiesStartPositions.Clear();
        }

        private void OnSetCharacterWalkSpeed(MynosEvent e)
        {
            float walkSpeed = (float)e.EventData;
            this.walkSpeed = walkSpeed;
            // The new speed applies only to moves started afterwards, because each move stores its
            // speed when MoveEntity runs.
            Game.EventManager.QueueEvent(MynosEventType.CharacterMovementSpeedChanged, walkSpeed, "MovementBasicSystem.OnSetCharacterWalkSpeed");

        }

        private void OnSetCharacterRunSpeed(MynosEvent e)
        {
            float speed = (float)e.EventData;
            this.runSpeed = speed;
            // The run speed is reported on the same CharacterMovementSpeedChanged event as walk speed.
            Game.EventManager.QueueEvent(MynosEventType.CharacterMovementSpeedChanged, runSpeed, "MovementBasicSystem.OnSetCharacterRunSpeed");
        }

        private void OnSetCharacterRunDistance(MynosEvent e)
        {
            float distance = (float)e.EventData;
            // A negative distance is taken as its magnitude, so -30 becomes 30.
            if (distance < 0) distance *= -1f;
            this.minimumDistanceToRun = distance;
        }

        private void OnEnableRunningMovement(MynosEvent e)
        {
            // Read at the start of each move, so moves already under way keep their speed.
            this.runningEnabled = (bool)e.EventData;
        }

        /// <summary>
        /// Each pass takes the first remaining key and stops it, because StopMovingEntity changes
        /// the dictionary and a foreach over its keys cannot go on after that; each stop fires
        /// StopAnimation, and no arrival events are sent.
        /// </summary>
        protected virtual void OnSkipCutscene(MynosEvent e)
        {
            while (this.movingEntities.Count > 0)
            {
                int entityId = 0;
                foreach (int key in this.movingEntities.Keys)
                {
                    entityId = key;
                    break;
                }

                StopMovingEntity(entityId);
                movingEntities.Remove(entityId);
            }
        }

        private void OnRootCharacterInPlace(MynosEvent e)
        {
            // Stops whatever entity id is stored in the PlayerId reserved variable; a turn it has
            // in progress carries on.
            StopMovingEntity(this.Game.VariableSystem.GetIntValue(ReservedVariable.PlayerId.ToString()));
        }

        #endregion

        #region Skip Events
        /// <summary>
        /// Acts only for a moving entity, and uses the destination carried by the event rather than
        /// the stored one for both SetPosition and DestinationReached.
        /// </summary>
        protected virtual void OnSkipMoveTo(MynosEvent e)
        {
            IntVector3FData eventData = (IntVector3FData)e.EventData;
            int entityId = eventData.Int;

            if (this.movingEntities.ContainsKey(entityId))
            {
                //move to destination
                this.Game.EventManager.FireImmediately(MynosActionType.SetPosition, eventData, "MovementBasicSystem.OnSkipMoveTo");

                //send events
                this.Game.EventManager.FireImmediately(MynosEventType.DestinationReached, eventData, "MovementBasicSystem.OnSkipMoveTo");
                this.Game.EventManager.FireImmediately(MynosEventType.HasStopped, entityId, "MovementBasicSystem.OnSkipMoveTo");
            }
        }

        private void OnSkipMoveToWithoutNav(MynosEvent e)
        {
            IntFloatVector3FData eventData = (IntFloatVector3FData)e.EventData;
            int entityId = eventData.Int;

            if (this.movingEntities.ContainsKey(entityId))
            {
                //move to destination
                IntVector3FData destinationData = new IntVector3FData();
                destinationData.Int = entityId;
                destinationData.Vector3F = this.movingEntities[entityId].Vector3F;
                this.Game.EventManager.FireImmediately(MynosActionType.SetPosition, destinationData, "MovementBasicSystem.OnSkipMoveToWithoutNav");

                //send events
                this.Game.EventManager.FireImmediately(MynosEventType.DestinationReached, destinationData, "MovementBasicSystem.OnSkipMoveTo");
                this.Game.EventManager.FireImmediately(MynosEventType.HasStopped, entityId, "MovementBasicSystem.OnSkipMoveTo");
            }
        }

        /// <summary>
        /// Uses the stored destination, the goal's position when the move began, not where the goal
        /// is now.
        /// </summary>
        protected virtual void OnSkipMoveTowardsEntity(MynosEvent e)
        {
            IntIntData eventData = (IntIntData)e.EventData;
            int originId = eventData.FirstInt;

            if (this.movingEntities.ContainsKey(originId))
            {

                //move to destination
                IntVector3FData destinationData = new IntVector3FData();
                destinationData.Int = originId;
                destinationData.Vector3F = this.movingEntities[originId].Vector3F;
                this.Game.EventManager.FireImmediately(MynosActionType.SetPosition, destinationData, "MovementBasicSystem.OnSkipMoveTowardsEntity");

                //send events
                this.Game.EventManager.FireImmediately(MynosEventType.DestinationReached, destinationData, "MovementBasicSystem.OnSkipMoveTowardsEntity");
                this.Game.EventManager.FireImmediately(MynosEventType.HasStopped, originId, "MovementBasicSystem.OnSkipMoveTowardsEntity");
            }
        }
        /// <summary>
        /// Same steps as OnSkipMoveTowardsEntity; the speed in the event data is not used.
        /// </summary>
        protected virtual void OnSkipMoveTowardsEntityWithoutNav(MynosEvent e)
        {
            IntIntFloatData eventData = (IntIntFloatData)e.EventData;
            int originId = eventData.FirstInt;

            if (this.movingEntities.ContainsKey(originId))
            {

                //move to destination
                IntVector3FData destinationData = new IntVector3FData();
                destinationData.Int = originId;
                destinationData.Vector3F = this.movingEntities[originId].Vector3F;
                this.Game.EventManager.FireImmediately(MynosActionType.SetPosition, destinationData, "MovementBasicSystem.OnSkipMoveTowardsEntityWithoutNav");

                //send events
                this.Game.EventManager.FireImmediately(MynosEventType.DestinationReached, destinationData, "MovementBasicSystem.OnSkipMoveTowardsEntityWithoutNav");
                this.Game.EventManager.FireImmediately(MynosEventType.HasStopped, originId, "MovementBasicSystem.OnSkipMoveTowardsEntityWithoutNav");
            }
        }


        #endregion

        #region Private Methods
        /// <summary>
        /// Starts or redirects a move: records the start position and the speed and destination,
        /// adds the id to movedEntities, and queues a looping walk, an IsMoving event for a
        /// non-trivial move, and a RotateTo toward the destination; unknown ids are ignored.
        /// </summary>
        private void MoveEntity(int id, float speed, Vector3F destination)
        {
            var entity = Game.EntitySystem.GetEntity(id);
            // An entity that does not exist is not moved.
            if (entity == null)
            {
                return;
            }

            // The origin feeds the run decision and sound check below.
            var entityOriginPosition = new Vector3F();
            entityOriginPosition.X = entity.transform.position.x;
            entityOriginPosition.Y = entity.transform.position.y;
            entityOriginPosition.Z = entity.transform.position.z;

            // A second move for the same id overwrites the start position with the current
            // position.
            if (movingEntitiesStartPositions.ContainsKey(id))
            {
                movingEntitiesStartPositions[id] = entityOriginPosition;
            }
            else
            {
                movingEntitiesStartPositions.Add(id, entityOriginPosition);
            }

            //if the destination speed was not forced...
            if (speed <= 0f)
            {
                speed = this.walkSpeed;

                // The run decision uses the full 3D distance: with the defaults, 120 units gives
                // run speed 10 and 50 units gives walk speed 5.
                Vector3 offset = entityOriginPosition.ToUnityVector() - destination.ToUnityVector();
                float distance = offset.magnitude;

                if (this.runningEnabled && distance >= this.minimumDistanceToRun)
                {
                    speed = this.runSpeed;
                }
            }

            // Redirecting an active move replaces its speed and destination; the entry is written
            // back so the change is kept whether the data type is a value or a reference type.
            if (movingEntities.ContainsKey(id))
            {
                var updatedDestination = movingEntities[id];
                updatedDestination.Float = speed;
                updatedDestination.Vector3F = destination;
                movingEntities[id] = updatedDestination;
            }
            else
            {
                var finalData = new IntFloatVector3FData(id, speed, destination);
                movingEntities.Add(id, finalData);
            }

            if (!movedEntities.Contains(id))
            {
                movedEntities.Add(id);
            }

            //animation
            var animation = new AnimationData { 
                EntityId = id, 
                AnimationName = "walk", 
                Loop = true 
            };
            // The clip is walk even when the chosen speed is the run speed.
            Game.EventManager.QueueEvent(MynosActionType.PlayAnimation, animation, "MovementBasicSystem.MoveEntity");

            // Horizontal distance only: a destination 0.005 units away in X and Z queues no
            // IsMoving event, however far it is in Y.
            float distanceToOrigin = (new Vector2(entityOriginPosition.X, entityOriginPosition.Z) - new Vector2(destination.X, destination.Z)).magnitude;

            if (distanceToOrigin >= 0.01f)
            {
                Game.EventManager.QueueEvent(MynosEventType.IsMoving, id, "MovementBasicSystem.MoveEntity");
            }
            //The ARRIVED_ENTITY event is fired after the move has been done.

            // A move to where the entity stands keeps its facing.
            Vector3 lookDirection = destination.ToUnityVector() - entity.transform.position;
            // LookRotation needs a non-zero direction, which is why a zero offset keeps the
            // current rotation; only the yaw of the result is used below.
            Quaternion rotation = lookDirection == Vector3.zero ? entity.transform.rotation : Quaternion.LookRotation(lookDirection, entity.transform.up);

            // Speed goes in X and target yaw in Y, so the turn rate equals the movement speed: at
            // walk speed 5 the turn takes about 0.2 seconds, and the move waits for it.
            var rotateToEvent = new IntVector3FData();
            rotateToEvent.Int = id;
            rotateToEvent.Vector3F = new Vector3F(
                speed,
                rotation.eulerAngles.y,
                0
            );
            Game.EventManager.QueueEvent(MynosActionType.RotateTo, rotateToEvent, "MovementBasicSystem.MoveEntity");
        }

        /// <summary>
        /// Removes the move and its start position; an id with neither is left untouched, and a
        /// turn in progress is not cancelled.
        /// </summary>
        private void StopMovingEntity(int id)
        {
            // StopAnimation fires only when the entity was actually moving; stopping an idle
            // entity is a no-op.
            if (movingEntities.ContainsKey(id))
            {
                movingEntities.Remove(id);
                Game.EventManager.FireImmediately(MynosActionType.StopAnimation, id, "MovementBasicSystem.StopMovingEntity");
            }

            if (movingEntitiesStartPositions.ContainsKey(id))
            {
                movingEntitiesStartPositions.Remove(id);
            }
        }

        /// <summary>
        /// Normalises the target yaw, computes the signed shortest turn from the current yaw and
        /// installs a new turn for the entity, replacing any earlier one.
        /// </summary>
        private void RotateTo(int entityId, float rotation, float speed)
        {
            Transform entityTransform = Game.EntitySystem.GetEntity(entityId).transform;

            // Examples: 450 becomes 90; -90 becomes 90 and then 270; exactly 360 is left as 360.
            if (rotation > 360)
            {
                rotation %= 360;
            }
            else if (rotation < 0)
            {
                rotation *= -1;
                rotation %= 360;
                rotation = 360 - rotation;

            }

            // Get angle between entity and old looking direction
            float difference = rotation - entityTransform.rotation.eulerAngles.y;

            // Wraps to the shortest way round: target 10 from 350 gives -340 and then +20; target
            // 350 from 10 gives 340 and then -20.
            if (difference > 180)
            {
                difference -= 360;
            }

            else if (difference < -180)
            {
                difference += 360;
            }

            if (speed <= 0f)
            {
                speed = this.rotateSpeed;
            }

            var rotatingEntityData = new RotatingEntityData();
            rotatingEntityData.CurrentRotation = entityTransform.rotation.eulerAngles.y;
            rotatingEntityData.FinalRotation = rotation;
            rotatingEntityData.Difference = difference;
            rotatingEntityData.Speed = speed;
            rotatingEntityData.RemainingAngle = Mathf.Abs(difference);

            if (rotatingEntities.ContainsKey(entityId))
            {
                rotatingEntities[entityId] = rotatingEntityData;
            }
            else
            {
                rotatingEntities.Add(entityId, rotatingEntityData);
            }

            string[] checkedAnimations = new string[] { 
                "idle", "run", "walk"
            };

            // A looping walk starts only for a turn over 0.01 degrees and only when no clip
            // outside idle, run and walk is playing, so other animations are not replaced.
            if (!CheckIfAnimationIsOtherThan(entityId, checkedAnimations) && Mathf.Abs(difference) > 0.01f)
            {
                //animation
                string animation = "walk";

                var data = new AnimationData
                {
                    EntityId = entityId,
                    AnimationName = animation,
                    Loop = true
                };

                Game.EventManager.QueueEvent(MynosActionType.PlayAnimation, data, "MovementBasicSystem.RotateTo");
            }
        }

        /// <summary>
        /// Returns true if any playing clip's name is not in animationNames; returns false, with an
        /// error logged, when neither the entity nor its children have an Animation component, or
        /// when looking it up throws, as for an id with no entity.
        /// </summary>
        private bool CheckIfAnimationIsOtherThan(int id, string[] animationNames)
        {
            Animation entityAnimation = null;
            bool otherIsPlaying = false;
            try
            {
                entityAnimation = Game.EntitySystem.GetEntity(id).GetComponentInChildren<Animation>();
                if (entityAnimation == null)
                {
                    Debug.LogError("No animation component found in entity: " + id);
                    return false;
                }
            }
            catch
            {
                Debug.LogError("Entity not found: " + id);
                return false;
            }

            // Enumerating an Animation yields its AnimationStates: with walk and wave both
            // playing, wave makes the result true.
            foreach (AnimationState animation in entityAnimation)
            {
                if (animation != null)
                {
                    if (entityAnimation.IsPlaying(animation.name))
                    {
                        var isOther = true;
                        foreach (var name in animationNames)
                        {
                            // isOther stays true only if the clip's name matches none of the listed
                            // names.
                            isOther &= !animation.name.Equals(name);
                        }
                        otherIsPlaying |= isOther;
                    }
                }
            }

            return otherIsPlaying;
        }
        #endregion
    }
