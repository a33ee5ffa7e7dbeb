using System;
using SharpUnit;

namespace Zallelia.Mynos.Tests 
{
	/// <summary>
	/// TestCase for the SystemManager.
	/// </summary>
	public class SystemManagerTest : MynosTestCase 
	{
		/// <summary>
		/// The test system.
		/// </summary>
		TestSystem system;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.SystemManagerTest"/> class.
		/// </summary>
		public SystemManagerTest() 
		{
		}
		
		/// <summary>
		/// Preapre the tests.
		/// </summary>
		public override void SetUp()
		{
			base.SetUp();
			system = Game.AddMynosSystem<TestSystem>();
		}
		
		/// <summary>
		/// Tests adding a system and getting a system back.
		/// </summary>
		[UnitTest()]
		public void TestAddAndGetSystem()
		{
			ISystem testSystem = Game.SystemManager.GetSystem(typeof(TestSystem));
			// The manager must return the same instance that was added.
			Assert.Equal(testSystem, system);
		}
		
		/// <summary>
		/// Tests getting a null system.
		/// </summary>
		[UnitTest()]
		public void TestGetNullSystem()
		{
			try
			{
				// A null type must give an ArgumentException; any other exception type fails the
				// test.
				Game.SystemManager.GetSystem(null);
				// Reached only when no exception was thrown.
				Assert.Fail("ArgumentException expected but not thrown.");
			}
			catch(ArgumentException) {}
		}
		
		/// <summary>
		/// Tests adding a null system.
		/// </summary>
		[UnitTest()]
		public void TestAddNullSystem()
		{
			try
			{
				Game.SystemManager.AddSystem(null);
				// Reached only when AddSystem accepted null without throwing.
				Assert.Fail("ArgumentNullException expected but not thrown.");
			}
			catch(ArgumentNullException) {}
		}
	}
}
