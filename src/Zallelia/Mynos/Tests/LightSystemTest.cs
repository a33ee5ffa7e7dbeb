using System;
using SharpUnit;
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for LightSystem.
	/// </summary>
	public class LightSystemTest : MynosTestCase
	{
		/// <summary>
		/// The game object for our light.
		/// </summary>
		private GameObject testLight;
		
		/// <summary>
		/// Id of the test entity.
		/// </summary>
		private int entityId = 33;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.LightSystemTest"/> class.
		/// </summary>
		public LightSystemTest() 
		{	
		}
		
		/// <summary>
		/// Prepare the test.
		/// </summary>
		public override void SetUp() 
		{
			base.SetUp();
			
			// Create a unit test entity.
			testLight = new GameObject("Entity");
			// The entity must be registered before the Light is added; FindComponents runs after
			// the id is set so id 33 is found.
			testLight.AddComponent<EntityComponent>().Id = entityId;
			Game.EntitySystem.FindComponents();
			testLight.AddComponent<Light>();
		}
		
		/// <summary>
		/// Clean up.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			
			// Destroy test entity.
			GameObject.DestroyImmediate(testLight);
		}
		
		/// <summary>
		/// Tests changing the light color.
		/// </summary>
		[UnitTest()]
		public void TestChangeLightColor()
		{
			// The channels are whole numbers above 1, so converting to int loses nothing and the
			// asserts compare exact floats.
			Color col = new Color(22.0f, 33.0f, 44.0f, 55.0f);
			LightData data = new LightData();
			data.ColorR = Convert.ToInt32(col.r);
			data.ColorG = Convert.ToInt32(col.g);
			data.ColorB = Convert.ToInt32(col.b);
			data.ColorA = Convert.ToInt32(col.a);
			data.Intensity = 3f;
			data.EntityId = entityId;
			
			// Fire the event.
			Game.EventManager.QueueEvent(MynosActionType.SetLight, data);
			Game.EventManager.ProcessEvents();
			
			// CHeck the light color.
			Light light = testLight.GetComponent<Light>();
			// This passes only if SetLight copies the values unclamped; 22 is not a normal 0 to 1
			// colour channel.
			Assert.Equal(col.r, light.color.r);
			Assert.Equal(col.g, light.color.g);
			Assert.Equal(col.b, light.color.b);
			Assert.Equal(col.a, light.color.a);
		}
		
		/// <summary>
		/// Tests changing the light brightness.
		/// </summary>
		[UnitTest()]
		public void TestChangeLightBrightness()
		{
			LightData data = new LightData();
			data.ColorR = 22.0f;
			data.ColorG = 33.0f;
			data.ColorB = 44.0f;
			data.ColorA = 55.0f;
			data.Intensity = 3f;
			data.EntityId = entityId;
			
			// Fire the event.
			Game.EventManager.QueueEvent(MynosActionType.SetLight, data);
			Game.EventManager.ProcessEvents();
			
			// Check the light's intensity.
			Light light = testLight.GetComponent<Light>();
			// Intensity 3 is exact in float, so an equality check is fine.
			Assert.Equal(light.intensity, 3.0f);
		}		
	}
}
