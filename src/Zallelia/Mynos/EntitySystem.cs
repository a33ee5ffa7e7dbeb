using System.Collections.Generic;
using UnityEngine;
using Zallelia.Mynos.Extensions;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Knows the entities of the scene by id, and activates, deactivates and destroys them.
	/// </summary>
	public class EntitySystem : MynosSystem
	{
		private Dictionary<int, GameObject> entities = new Dictionary<int, GameObject>();

		/// <summary>
		/// The ids of the known entities.
		/// </summary>
		public IEnumerable<int> EntityIds
		{
			get { return entities.Keys; }
		}

		/// <summary>
		/// Finds the scene's entities and listens for the entity actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.ActivateEntity, OnActivateEntity);
			game.EventManager.RegisterListener(MynosActionType.DeactivateEntity, OnDeactivateEntity);
			game.EventManager.RegisterListener(MynosActionType.DestroyEntity, OnDestroyEntity);

			FindComponents();
		}

		/// <summary>
		/// Forgets the known entities and takes in every entity of the scene.
		/// </summary>
		public void FindComponents()
		{
			entities.Clear();
			foreach (EntityComponent entity in Object.FindObjectsOfType(typeof(EntityComponent)))
			{
				entities.AddOrUpdate(entity.Id, entity.gameObject);
			}
		}

		/// <summary>
		/// Takes in the object as an entity; an object that is not one yet becomes one with a new id.
		/// A null object is nothing to add.
		/// </summary>
		public void AddEntity(GameObject entityObject)
		{
			if (entityObject == null)
			{
				return;
			}
			EntityComponent entity = entityObject.GetComponent<EntityComponent>();
			if (entity == null)
			{
				entity = entityObject.AddComponent<EntityComponent>();
				entity.Id = NewId();
			}
			entities.AddOrUpdate(entity.Id, entityObject);
		}

		/// <summary>
		/// The entity's object, or null for an unknown id.
		/// </summary>
		public GameObject GetEntity(int id)
		{
			GameObject entityObject;
			entities.TryGetValue(id, out entityObject);
			return entityObject;
		}

		/// <summary>
		/// The entity's component of type T, or null when the entity is unknown or has none.
		/// </summary>
		public T GetMynosComponent<T>(int id) where T : Component
		{
			GameObject entityObject = GetEntity(id);
			if (entityObject == null)
			{
				return null;
			}
			return entityObject.GetComponent<T>();
		}

		/// <summary>
		/// An id that no known entity and no entity of the scene has.
		/// </summary>
		private int NewId()
		{
			int id = 0;
			foreach (EntityComponent entity in Object.FindObjectsOfType(typeof(EntityComponent)))
			{
				id = System.Math.Max(id, entity.Id);
			}
			foreach (int known in entities.Keys)
			{
				id = System.Math.Max(id, known);
			}
			return id + 1;
		}

		private void OnActivateEntity(MynosEvent e)
		{
			int id = (int)e.EventData;
			GetEntity(id).SetActive(true);
			Game.EventManager.QueueEvent(MynosEventType.EntityActivated, id, "EntitySystem.OnActivateEntity");
		}

		private void OnDeactivateEntity(MynosEvent e)
		{
			int id = (int)e.EventData;
			GetEntity(id).SetActive(false);
			Game.EventManager.QueueEvent(MynosEventType.EntityDeactivated, id, "EntitySystem.OnDeactivateEntity");
		}

		private void OnDestroyEntity(MynosEvent e)
		{
			int id = (int)e.EventData;
			Object.Destroy(GetEntity(id));
			entities.Remove(id);
			Game.EventManager.QueueEvent(MynosEventType.EntityDestroyed, id, "EntitySystem.OnDestroyEntity");
		}
	}
}
