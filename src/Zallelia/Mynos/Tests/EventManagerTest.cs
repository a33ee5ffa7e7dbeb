using SharpUnit;

namespace Zallelia.Mynos.Tests 
{
	/// <summary>
	/// TestCase for the EventManager.
	/// </summary>
	public class EventManagerTest : TestCase 
	{
		/// <summary>
		/// Flag for async event.
		/// </summary>
		private bool done = false;
		
		/// <summary>
		/// The event manager.
		/// </summary>
		private EventManager eventmanager;
		
		/// <summary>
		/// The type of the event.
		/// </summary>
		private object eventType;
		
		/// <summary>
		/// Count of events.
		/// </summary>
		private int eventCount = 0;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Zallelia.Mynos.Tests.EventManagerTest"/> class.
		/// </summary>
		public EventManagerTest() 
		{ 
		}
		
		/// <summary>
		/// Prepare the tests.
		/// </summary>
		public override void SetUp()
		{
			base.SetUp();
			// A fresh manager for each test keeps listeners from earlier tests out of the counts.
			eventmanager = new EventManager();
			done = false;
			eventCount = 0;
			// A plain object is used as the event type, so the manager must accept any object as a
			// key and compare it by reference.
			eventType = new object();
		}
		
		/// <summary>
		/// Tests firing an event with a single listener.
		/// </summary>
		[UnitTest()]
		public void TestFireEventWithSingleListener() 
		{
			eventmanager.RegisterListener(eventType, OnEvent);
			MynosEvent e = new MynosEvent(eventType);
			eventmanager.QueueEvent(e);
			eventmanager.ProcessEvents();
			Assert.Equal(true, done);
		}
		
		/// <summary>
		/// Tests firing an event with multiple listeners.
		/// </summary>
		[UnitTest()]
		public void TestFireEventWithMultipleListeners()
		{
			eventmanager.RegisterListener(eventType, OnMultipleListenerEvent);
			// The same handler is registered twice, so done is set only if both registrations fire
			// and the count reaches 2.
			eventmanager.RegisterListener(eventType, OnMultipleListenerEvent);
			MynosEvent e = new MynosEvent(eventType);
			eventmanager.QueueEvent(e);
			eventmanager.ProcessEvents();
			Assert.Equal(true, done);
		}
		
		/// <summary>
		/// Tests firing an event without a listener.
		/// </summary>
		[UnitTest()]
		public void TestFireEventWithoutListener()
		{
			MynosEvent e = new MynosEvent(eventType);
			eventmanager.QueueEvent(e);
			// Passes as long as processing an event with no listener throws nothing.
			eventmanager.ProcessEvents();
		}
		
		/// <summary>
		/// Tests firing a delayed event.
		/// </summary>
		[UnitTest()]
		public void TestFireDelayedEvent()
		{
			eventmanager.RegisterListener(eventType, OnEvent);
			MynosEvent e = new MynosEvent(eventType);
			eventmanager.FireDelayed(1.0f, e);
			// Two steps of 0.5 add up to the 1.0 delay, so the event fires on the second step and
			// not the first; the false argument is passed to both calls.
			eventmanager.ProcessEvents(0.5f, false);
			Assert.Equal(false, done);
			eventmanager.ProcessEvents(0.5f, false);
			Assert.Equal(true, done);
		}
		
		/// <summary>
		/// Called when event was fired.
		/// </summary>
		/// <param name='e'>
		/// The fired event.
		/// </param>
		private void OnEvent(MynosEvent e) 
		{
			done = true;
		}
		
		/// <summary>
		/// Called when event was fired. Checks for multiple listeners.
		/// </summary>
		/// <param name='e'>
		/// The fired event.
		/// </param>
		private void OnMultipleListenerEvent(MynosEvent e)
		{
			eventCount++;
			// Only the second call sets done, so one delivery alone leaves it false.
			if(eventCount > 1) 
			{
				done = true;
			}
		}
	}
}
