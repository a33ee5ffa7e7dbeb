using SharpUnit;
using UnityEngine;

namespace Zallelia.Mynos.Tests 
{
	/// <summary>
	/// TestCase for the MynosGameengine.
	/// </summary>
	public class GameTest : MynosTestCase 
	{
		/// <summary>
		/// Test system.
		/// </summary>
		TestSystem testsystem;
		
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="Zallelia.Mynos.Tests.GameTest"/> class.
		/// </summary>
		public GameTest() 
		{ 
		}
		
		/// <summary>
		/// Prepare all test cases for bein run.
		/// </summary>
		public override void SetUp() 
		{
			base.SetUp();
			
			// Add our test system and store it in our member.
			testsystem = Game.AddMynosSystem<TestSystem>();
		}
		
		/// <summary>
		/// Tests updating the s game.
		/// </summary>
		[UnitTest()]
		public void TestUpdateGame()
		{
			int count = testsystem.UpdateCount;
			Game.Update();
			// Passes when the count changed at all, so an update that advanced the count by more
			// than one still counts.
			Assert.Equal(count != testsystem.UpdateCount, true);
		}
		
		/// <summary>
		/// Tests pausing and unpausing the game.
		/// </summary>
		[UnitTest()]
		public void TestPauseAndUnpauseGame()
		{
			int count = testsystem.UpdateCount;			
			Game.EventManager.QueueEvent(MynosActionType.PauseGame, true);
			Game.EventManager.ProcessEvents();
			Game.Update();
			// While paused, Game.Update must leave the test system's count unchanged.
			Assert.Equal(count == testsystem.UpdateCount, true);
			Game.EventManager.QueueEvent(MynosActionType.PauseGame, false);
			Game.EventManager.ProcessEvents();
			Game.Update();
			Assert.Equal(count != testsystem.UpdateCount, true);
		}
	}
}
