using SharpUnit;
using UnityEngine;
using Zallelia.Mynos;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the TimerSystem.
	/// </summary>
	public class TimerSystemTest : MynosTestCase
	{
		/// <summary>
		/// Instance of the timer system.
		/// </summary>
		private TimerSystem timerSystem;
		
		/// <summary>
		/// Used to store the timer data for each test.
		/// </summary>
		private TimerData timerData;
		
		/// <summary>
		/// Counter used for checking timer elapses.
		/// </summary>
		private int elapseCount;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.TimerSystemTest"/> class.
		/// </summary>
		public TimerSystemTest() {}
		
		/// <summary>
		/// Prepare the unit tests.
		/// </summary>
		public override void SetUp() 
		{
			// Set the base setup.
			base.SetUp();
			
			// Sets the timersystem from our game.
			timerSystem = Game.SystemManager.GetSystem(typeof(TimerSystem)) as TimerSystem;
			
			// Create timerdata (Non periodic, with one elapse count and fixed duration.
			timerData = new TimerData();
			// Min and max time affect only random durations; with random off, the 10 second
			// DurationTime applies.
			timerData.Name = "harry";
			timerData.MaxTime = 2f;
			timerData.MinTime = 1f;
			timerData.SetPeriodic(false);
			timerData.SetUseRandomDuration(false);
			// One elapse with no period, so the timer is removed after its first elapse, which the
			// count checks rely on.
			timerData.ElapseCountTotal = 1;
			// 10 seconds is split into two 5 second ticks in TestTimerDuration, so removal happens
			// exactly at the second tick.
			timerData.DurationTime = 10f;
			
			// Reset elapse count as a prerequisite.
			elapseCount = 0;

		}
		
		/// <summary>
		/// Tests adding a timer to the timersystem.
		/// </summary>
		[UnitTest()]
		public void TestAddTimer() 
		{
			// At start, timer count should be zero.
			Assert.Equal(0, timerSystem.TimersCount);
			
			// Fire the event for adding the timer.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.AddTimer, timerData));
			
			// There should be one timer now.
			Assert.Equal(1, timerSystem.TimersCount);
		}
		
		/// <summary>
		/// Tests stop of a timer.
		/// </summary>
		[UnitTest()]
		public void TestStopTimer()
		{
			// Fire the event for adding the timer.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.AddTimer, timerData));
			
			// There should be one timer in the system now.
			Assert.Equal(1, timerSystem.TimersCount);
			
			// Now stop the timer.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.StopTimer, timerData.Name));
			
			// After stop, there shouldn't be any timers.
			Assert.Equal(0, timerSystem.TimersCount);
		}
		
		/// <summary>Tests the timer duration.</summary>
		[UnitTest()]
		public void TestTimerDuration()
		{
			// Fire the event for adding the timer.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.AddTimer, timerData));
			
			// Tick half of the duration.
			timerSystem.UpdateSystem(5f);
			
			// There should still be one timer.
			Assert.Equal(1, timerSystem.TimersCount);

			// Tick the second half.
			timerSystem.UpdateSystem(5f);
			
			// There should be no timers now.
			Assert.Equal(0, timerSystem.TimersCount);
		}
		
		/// <summary>
		/// Tests the random timer duration.
		/// </summary>
		[UnitTest()]
		public void TestRandomTimerDuration()
		{
			// Set propeties to random.
			timerData.SetUseRandomDuration(true);
			
			// Fire the event for adding the timer.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.AddTimer, timerData));
			
			// Tick half of the duration (must be 1 second at least).
			timerSystem.UpdateSystem(0.5f);
			
			// There should still be one timer.
			Assert.Equal(1, timerSystem.TimersCount);
			
			// Tick enough until duration has passed.
			timerSystem.UpdateSystem(2f);
			
			// There should  be no timer.
			Assert.Equal(0, timerSystem.TimersCount);
		}
		
		/// <summary>
		/// Tests the timer elapse count.
		/// </summary>
		[UnitTest()]
		public void TestTimerElapseCount()
		{
			// Set the total elapse count.
			timerData.ElapseCountTotal = 7;
			
			// Register a listener to check the elapses.
			Game.EventManager.RegisterListener(MynosEventType.TimerElapsed, OnTimerElapsed);
			
			// Fire the event for adding the timer.
			Game.EventManager.FireImmediately(new MynosEvent(MynosActionType.AddTimer, timerData));
			
			// Set timer to 30 sec.
			timerSystem.UpdateSystem(30f);
			
			// Check the elapse listener events.
			Game.EventManager.ProcessEvents();
			
			// Elapse count should be three.
			Assert.Equal(3, elapseCount);
			
			// Fast update again.
			timerSystem.UpdateSystem(100f);
			
			// Check the elapse listener events.
			Game.EventManager.ProcessEvents();
			
			// Elapse count should be 7.
			Assert.Equal(7, elapseCount);
		}
		
		/// <summary>
		/// Called when [timer elapsed].
		/// </summary>
		/// <param name='e'>
		/// Event.
		/// </param>
		private void OnTimerElapsed(MynosEvent e)
		{
			elapseCount++;
		}
	}
}
