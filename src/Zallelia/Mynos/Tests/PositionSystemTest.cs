using UnityEngine;
using SharpUnit;
using Zallelia.Mynos;
using Zallelia.Mynos.Extensions;
using Zallelia.Mynos.Math;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for position and movement systems.
	/// </summary>
	public class PositionSystemTest : MynosTestCase
	{
		/// <summary>
		/// Unit test entity.
		/// </summary>
		private EntityComponent entity;
		
		/// <summary>
		/// Entity system.
		/// </summary>
		private EntitySystem entitySystem;
		
		/// <summary>
		/// GameObject for unit test entity. 
		/// </summary>
		private GameObject entityObject;
		
		/// <summary>
		/// Id of the unit test entity.
		/// </summary>
		private int entityId = 33;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.PositionSystemTest"/> class.
		/// </summary>
		public PositionSystemTest() 
		{
		}
		
		/// <summary>
		/// Prepare the unit test.
		/// </summary>
		public override void SetUp() 
		{
			// Set the base setup.
			base.SetUp();
			
			// Set the entity system.
			entitySystem = Game.SystemManager.GetSystem(typeof(EntitySystem)) as EntitySystem;
			
			// Create a unit test entity.
			entityObject = new GameObject("Entity");
			entity = entityObject.AddComponent<EntityComponent>();
			entity.Id = entityId;
			// The game's systems were created in base.SetUp before this entity existed, so the
			// entity is registered explicitly.
			entitySystem.FindComponents();
		}
		
		/// <summary>
		/// Clean up.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			
			// Destroy unit test entity.
			GameObject.DestroyImmediate(entityObject);
		}
		
		/// <summary>
		/// Tests the entity's position setting.
		/// </summary>
		[UnitTest()]
		public void TestSetPosition() 
		{
			// Set position.
			IntVector3FData setPositionData = new IntVector3FData();
			setPositionData.Vector3F = new Vector3F(10f,10f,0f);
			setPositionData.Int = entityId;
			Game.EventManager.QueueEvent(MynosActionType.SetPosition, setPositionData);
			Game.EventManager.ProcessEvents();
			
			// Check entity position.
			Assert.Equal(setPositionData.Vector3F, entitySystem.GetEntity(entityId).transform.position.ToMynosVector());
		}
		
		/// <summary>
		/// Tests the position translation.
		/// </summary>
		[UnitTest()]
		public void TestTranslate()
		{
			// Set position.
			IntVector3FData setPositionData = new IntVector3FData();
			setPositionData.Vector3F = new Vector3F(1f,2f,3f);
			setPositionData.Int = entityId;
			// Both events sit in the queue and are processed in order: the set to (1,2,3) comes
			// before the translate by (4,5,6), which gives (5,7,9).
			Game.EventManager.QueueEvent(MynosActionType.SetPosition, setPositionData);
			
			// Translation.
			setPositionData = new IntVector3FData();
			setPositionData.Vector3F = new Vector3F(4f, 5f, 6f);
			setPositionData.Int = entityId;
			Game.EventManager.QueueEvent(MynosActionType.Translate, setPositionData);
			Game.EventManager.ProcessEvents();
			
			// Check entity position.
			Assert.Equal(new Vector3F(5f, 7f, 9f), entitySystem.GetEntity(entityId).transform.position.ToMynosVector());
		}
		
		/// <summary>
		/// Tests the setting of the rotation.
		/// </summary>
		[UnitTest()]
		public void TestSetRotation()
		{
			// Set rotation.
			IntVector3FData setRotationData = new IntVector3FData();
			setRotationData.Vector3F = new Vector3F(90f,0f,0f);
			setRotationData.Int = entityId;
			Game.EventManager.QueueEvent(MynosActionType.SetRotation, setRotationData);
			Game.EventManager.ProcessEvents();
			
			// Check entity rotation.
			Vector3F rot = entitySystem.GetEntity(entityId).transform.eulerAngles.ToMynosVector();
			Assert.Equal(setRotationData.Vector3F, rot);
		}
		
		/// <summary>
		/// Tests the LookAt function.
		/// </summary>
		[UnitTest()]
		public void TestLookAt()
		{
			// Create a unit test entity looking to.
			GameObject lookEntityObject = new GameObject("EntityLook");
			// Under the game's object, so TearDown removes it even when the test fails.
			lookEntityObject.transform.parent = GameObject.transform;
			EntityComponent lookEntity = lookEntityObject.AddComponent<EntityComponent>();
			// Id 34 must differ from entityId 33, or the lookup would be ambiguous.
			lookEntity.Id = 34;
			Game.EntitySystem.FindComponents();
			
			// Entity position.
			IntVector3FData setPositionData = new IntVector3FData();
			setPositionData.Vector3F = new Vector3F(10f,10f,0f);
			setPositionData.Int = entityId;
			Game.EventManager.QueueEvent(MynosActionType.SetPosition, setPositionData);
			// LookAt position.
			setPositionData = new IntVector3FData();
			setPositionData.Vector3F = new Vector3F(10f,0f,0f);
			setPositionData.Int = 34;
			Game.EventManager.QueueEvent(MynosActionType.SetPosition, setPositionData);
			
			// LookAt.
			IntIntData lookData = new IntIntData();
			lookData.FirstInt = entityId;
			lookData.SecondInt = 34;
			// LookAt is queued after both position events, so it uses the new positions: from
			// (10,10,0) the target at (10,0,0) lies straight down -y, which gives euler (90,0,0).
			Game.EventManager.QueueEvent(MynosActionType.LookAt, lookData);
			Game.EventManager.ProcessEvents();
			
			// Check entity rotation.
			Vector3F rot = entitySystem.GetEntity(entityId).transform.eulerAngles.ToMynosVector();
			Assert.Equal(new Vector3F(90f, 0f, 0f), rot);
			
			// Clean up.
			GameObject.DestroyImmediate(lookEntityObject);
		}
	}
}
