using System;
using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the Entity system.
	/// </summary>
	public class EntitySystemTest : MynosTestCase
	{
		/// <summary>
		/// Test entity.
		/// </summary>
		private EntityComponent entity;
		
		/// <summary>
		/// Object for test entity.
		/// </summary>
		private GameObject entityObject;
		
		/// <summary>
		/// Id for test entity.
		/// </summary>
		private int entityId = 33;
		
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Zallelia.Mynos.Tests.EntitySystemTest"/> class.
		/// </summary>
		public EntitySystemTest() {}
		
		/// <summary>
		/// Prepare the unit tests.
		/// </summary>
		public override void SetUp() 
		{
			// The entity is created before base.SetUp adds the game, so the game's entity lookup
			// can find id 33 without a separate FindComponents call.
			entityObject = new GameObject("Entity");
			entity = entityObject.AddComponent<EntityComponent>();
			entity.Id = entityId;
			base.SetUp();
		}
		
		/// <summary>
		/// Finish the unit test.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			// The entity is destroyed after the game so the next test does not see a second entity
			// with the same id.
			GameObject.DestroyImmediate(entityObject);
		}
		
		/// <summary>
		/// Test activating entities.
		/// </summary>
		[UnitTest()]
		public void TestActivateEntity() 
		{
			entity.gameObject.SetActive(false);
			// QueueEvent only stores the event; ProcessEvents is needed to dispatch it.
			Game.EventManager.QueueEvent(MynosActionType.ActivateEntity, entityId);
			Game.EventManager.ProcessEvents();
			// activeInHierarchy is checked because the object has no parent, so it matches its own
			// active flag.
			Assert.Equal(true, entity.gameObject.activeInHierarchy);
		}
		
		/// <summary>
		/// Test deactivating entities.
		/// </summary>
		[UnitTest()]
		public void TestDeactivateEntity() 
		{
			entity.gameObject.SetActive(true);
			Game.EventManager.QueueEvent(MynosActionType.DeactivateEntity, entityId);
			Game.EventManager.ProcessEvents();
			Assert.Equal(false, entity.gameObject.activeInHierarchy);
		}
	}
}
