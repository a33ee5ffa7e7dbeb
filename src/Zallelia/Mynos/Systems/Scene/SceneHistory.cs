/*
 * Keeps only the latest relevant action for each entity of one scene, sorted into tables by kind,
 * so replaying restores final state instead of the full event log. Add routes action-type events
 * into these tables keyed by entity id and overwrites earlier entries, ignoring other events and
 * unlisted action types. Once an entity is destroyed, keyed actions for it are dropped, except a
 * later DestroyEntity. SceneActions yields the tables in a fixed order, with the item attach list
 * last.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zallelia.Mynos.Collections;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Extensions;

namespace Zallelia.Mynos.Systems.Scene
{
	public class SceneHistory
	{
		public SceneHistory()
		{
		}
		
		
		/// <summary>
		/// Public setters let callers replace whole tables, for instance when the history is
		/// restored.
		/// </summary>
		public SerializableDictionary<int, MynosEvent> SerializedEntityActions
		{
			get { return entityActions; }
			set { entityActions = value; }
		}
		
		public SerializableDictionary<int, MynosEvent> SerializedPositionActions
		{
			get { return positionActions; }
			set { positionActions = value; }
		}
		
		public SerializableDictionary<int, MynosEvent> SerializedRotationActions
		{
			get { return rotationActions; }
			set { rotationActions = value; }
		}
		
		public SerializableDictionary<int, MynosEvent> SerializedHotspotActions
		{
			get { return hotspotActions; }
			set { hotspotActions = value; }
		}
		
		public SerializableDictionary<int, MynosEvent> SerializedLightActions
		{
			get { return lightActions; }
			set { lightActions = value; }
		}
		
		public SerializableDictionary<int, MynosEvent> SerializedCameraActions
		{
			get { return cameraActions; }
			set { cameraActions = value; }
		}
		
		public SerializableDictionary<int, MynosEvent> DefaultIdleActions
		{
			get { return defaultIdleActions; }
			set { defaultIdleActions = value; }
		}
		
		public List<MynosEvent> ItemAttachActions
		{
			get { return itemAttachActions; }
			set { itemAttachActions = value; }
		}
		
		
		/// <summary>
		/// Table order is visibility, position, rotation, hotspot, light, camera, idle animation,
		/// then item attach. Within a keyed table, order follows dictionary enumeration, not
		/// insertion.
		/// </summary>
		public IEnumerable SceneActions()
		{
			foreach (var e in entityActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in positionActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in rotationActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in hotspotActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in lightActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in cameraActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in defaultIdleActions.Dictionary.Values)
				yield return e;
			
			foreach (var e in itemAttachActions)
				yield return e;
		}
		
		
		public void Add(MynosEvent e)
		{
			// Events whose type is not MynosActionType are ignored entirely.
			if(e.EventType is MynosActionType)
			{
				switch((MynosActionType)e.EventType)
				{
					case MynosActionType.ActivateEntity:
					case MynosActionType.DeactivateEntity:
					{
						// EventData must be a boxed int here, or the cast throws.
						var id = (int)e.EventData;
						// Once an entity is destroyed, later ActivateEntity or DeactivateEntity actions for it are
						// dropped, so the DestroyEntity entry stays as its final visibility state.
						if(!destroyedEntities.Contains(id))
							entityActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.DestroyEntity:
					{
						// Deactivate 5, then Destroy 5, then Activate 5 leaves Destroy 5 as the
						// entity's entry, and later position or light actions for 5 are dropped
						// too.
						var id = (int)e.EventData;
						destroyedEntities.Add(id);
						
						entityActions.Dictionary.AddOrUpdate(id, e);
						break;
					}
					
					case MynosActionType.SetPosition:
					{
						// SetPosition reads the id through IEntityData, while MoveTo below reads
						// IntVector3FData.Int.
						var id = ((IEntityData)e.EventData).EntityId;
						if(!destroyedEntities.Contains(id))
							positionActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					// Shares the position table with SetPosition, so whichever of the two came last
					// wins for an entity.
					case MynosActionType.MoveTo:
					{
						var id = ((IntVector3FData)e.EventData).Int;
						if(!destroyedEntities.Contains(id))
							positionActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.SetRotation:
					{
						var id = ((IEntityData)e.EventData).EntityId;
						if(!destroyedEntities.Contains(id))
							rotationActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.SetHotspot:
					{
						// Keyed by the first int, so a later hotspot action for the same entity
						// replaces the earlier one regardless of its second value.
						var id = ((IntIntData)e.EventData).FirstInt;
						if(!destroyedEntities.Contains(id))
							hotspotActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.SetLight:
					{
						var id = ((LightData)e.EventData).EntityId;
						if(!destroyedEntities.Contains(id))
							lightActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.AttachCamera:
					{
						// EventData must be IntIntData, or data is null and the next line throws.
						// AttachCamera and ActivateCamera share one table, so the last of the two
						// wins for an id.
						var data = e.EventData as IntIntData;
						if(!destroyedEntities.Contains(data.FirstInt))
							cameraActions.Dictionary.AddOrUpdate(data.FirstInt, e);
						
						break;
					}
					
					case MynosActionType.ActivateCamera:
					{
						var id = (int)e.EventData;
						if(!destroyedEntities.Contains(id))
							cameraActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.SetBoolAnimation:
					{
						// Keyed by the SetIntActionData value, and shares the table with
						// SetDefaultIdleAnimation, so the last of the two wins per id.
						var id = (e.EventData as SetIntActionData).VariableValue;
						if(!destroyedEntities.Contains(id))
							defaultIdleActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.SetDefaultIdleAnimation:
					{
						var id = (int)e.EventData;
						if(!destroyedEntities.Contains(id))
							defaultIdleActions.Dictionary.AddOrUpdate(id, e);
						
						break;
					}
					
					case MynosActionType.Reposition:
					case MynosActionType.AttachItemToEntity:
					{
						// These actions are not keyed. An event equal to e is removed and
						// re-appended so it moves to the end of replay order, and distinct events
						// all accumulate. They also skip the destroyed-entity check.
						if(itemAttachActions.Contains(e))
							itemAttachActions.Remove(e);
						
						itemAttachActions.Add(e);
						break;
					}
				}
			}
		}
		
		
		#region Member Variables
		/// <summary>
		/// No property exposes this set, unlike the action tables.
		/// </summary>
		private HashSet<int> destroyedEntities = new HashSet<int>();
		private SerializableDictionary<int, MynosEvent> entityActions= new SerializableDictionary<int, MynosEvent>();
		private SerializableDictionary<int, MynosEvent> positionActions = new SerializableDictionary<int, MynosEvent>();
		private SerializableDictionary<int, MynosEvent> rotationActions = new SerializableDictionary<int, MynosEvent>();
		private SerializableDictionary<int, MynosEvent> hotspotActions = new SerializableDictionary<int, MynosEvent>();
		private SerializableDictionary<int, MynosEvent> lightActions = new SerializableDictionary<int, MynosEvent>();
		private SerializableDictionary<int, MynosEvent> cameraActions = new SerializableDictionary<int, MynosEvent>();
		private SerializableDictionary<int, MynosEvent> defaultIdleActions = new SerializableDictionary<int, MynosEvent>();
		private List<MynosEvent> itemAttachActions = new List<MynosEvent>();
		#endregion
	}
}
