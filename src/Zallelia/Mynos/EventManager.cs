using System.Collections.Generic;
using System.Linq;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Hands events to the listeners of their type and to the listeners of every event: at once,
	/// from a queue, or after a delay. Events of a type with a skip handler keep running, and
	/// growing older, until SkipCurrentActions or SkipCutscene hands each to its skip handler.
	/// </summary>
	public class EventManager
	{
		/// <summary>
		/// A listener or skip handler.
		/// </summary>
		public delegate void EventDelegate(MynosEvent e);

		/// <summary>
		/// An event that waits until its delay has passed.
		/// </summary>
		private class DelayedEvent
		{
			public MynosEvent Event;

			public float Delay;
		}

		private Dictionary<object, List<EventDelegate>> listeners = new Dictionary<object, List<EventDelegate>>();

		private List<EventDelegate> listenersForAll = new List<EventDelegate>();

		private Dictionary<object, EventDelegate> skipHandlers = new Dictionary<object, EventDelegate>();

		private Queue<MynosEvent> queue = new Queue<MynosEvent>();

		private List<DelayedEvent> delayedEvents = new List<DelayedEvent>();

		private List<MynosEvent> runningEvents = new List<MynosEvent>();

		private bool skipping;

		/// <summary>
		/// Calls the delegate for every event of the type; the type is compared by Equals, so a
		/// plain object matches only itself.
		/// </summary>
		public void RegisterListener(object eventType, EventDelegate listener)
		{
			List<EventDelegate> list;
			if (!listeners.TryGetValue(eventType, out list))
			{
				list = new List<EventDelegate>();
				listeners.Add(eventType, list);
			}
			list.Add(listener);
		}

		/// <summary>
		/// Calls the delegate for every event.
		/// </summary>
		public void RegisterListener(EventDelegate listener)
		{
			listenersForAll.Add(listener);
		}

		/// <summary>
		/// Makes events of the type skippable: while one still runs, a skip hands it to the handler,
		/// which ends what it started (with the event's EventAge, the time it has run).
		/// </summary>
		public void RegisterSkippable(object eventType, EventDelegate skipHandler)
		{
			EventDelegate handler;
			skipHandlers.TryGetValue(eventType, out handler);
			skipHandlers[eventType] = handler + skipHandler;
		}

		/// <summary>
		/// Queues the event for the next ProcessEvents.
		/// </summary>
		public void QueueEvent(MynosEvent e)
		{
			if (skipping)
			{
				e.SetSkipped();
			}
			queue.Enqueue(e);
		}

		/// <summary>
		/// Queues an event of the type, without data.
		/// </summary>
		public void QueueEvent(object eventType)
		{
			QueueEvent(new MynosEvent(eventType));
		}

		/// <summary>
		/// Queues an event of the type with its data.
		/// </summary>
		public void QueueEvent(object eventType, object eventData)
		{
			QueueEvent(new MynosEvent(eventType, eventData));
		}

		/// <summary>
		/// Queues an event of the type with its data and source.
		/// </summary>
		public void QueueEvent(object eventType, object eventData, string eventSource)
		{
			MynosEvent e = new MynosEvent(eventType, eventData);
			e.EventSource = eventSource;
			QueueEvent(e);
		}

		/// <summary>
		/// Hands the event to its listeners now, before this call returns.
		/// </summary>
		public void FireImmediately(MynosEvent e)
		{
			if (skipping)
			{
				e.SetSkipped();
			}
			Dispatch(e);
		}

		/// <summary>
		/// Hands an event of the type with its data to its listeners now.
		/// </summary>
		public void FireImmediately(object eventType, object eventData)
		{
			FireImmediately(new MynosEvent(eventType, eventData));
		}

		/// <summary>
		/// Hands an event of the type with its data and source to its listeners now.
		/// </summary>
		public void FireImmediately(object eventType, object eventData, string eventSource)
		{
			MynosEvent e = new MynosEvent(eventType, eventData);
			e.EventSource = eventSource;
			FireImmediately(e);
		}

		/// <summary>
		/// Hands the event to its listeners once ProcessEvents has let the delay (in seconds) pass.
		/// </summary>
		public void FireDelayed(float delay, MynosEvent e)
		{
			DelayedEvent delayed = new DelayedEvent();
			delayed.Event = e;
			delayed.Delay = delay;
			delayedEvents.Add(delayed);
		}

		/// <summary>
		/// Shortens the delays of the waiting events from the source by the given time, keeping
		/// their order, and returns the time by which the wait for them was shortened: at most the
		/// longest delay left.
		/// </summary>
		public float ShortenDelays(float time, string eventSource)
		{
			float shortened = 0f;
			foreach (DelayedEvent delayed in delayedEvents)
			{
				if (delayed.Event.EventSource == eventSource)
				{
					shortened = System.Math.Max(shortened, System.Math.Min(time, delayed.Delay));
					delayed.Delay -= time;
				}
			}
			return shortened;
		}

		/// <summary>
		/// Handles every queued event, and the events queued while doing so, without letting time
		/// pass.
		/// </summary>
		public void ProcessEvents()
		{
			ProcessEvents(0f, false);
		}

		/// <summary>
		/// Lets dt seconds pass, unless paused (delayed events wait, running events stop growing
		/// older), then handles the delayed events that are due, in the order they fell due, and
		/// every queued event, including those queued while doing so.
		/// </summary>
		public void ProcessEvents(float dt, bool paused)
		{
			if (!paused)
			{
				foreach (MynosEvent running in runningEvents)
				{
					running.EventAge += dt;
				}
				foreach (DelayedEvent delayed in delayedEvents)
				{
					delayed.Delay -= dt;
				}
				List<DelayedEvent> due = delayedEvents.Where(d => d.Delay <= 0f).OrderBy(d => d.Delay).ToList();
				foreach (DelayedEvent delayed in due)
				{
					delayedEvents.Remove(delayed);
					queue.Enqueue(delayed.Event);
				}
			}

			while (queue.Count > 0)
			{
				Dispatch(queue.Dequeue());
			}
		}

		/// <summary>
		/// Hands the event to the listeners of its type and then to the listeners of every event;
		/// a skip first hands the running events to their skip handlers.
		/// </summary>
		private void Dispatch(MynosEvent e)
		{
			if (e.IsActionOfType(MynosActionType.SkipCurrentActions) || e.IsActionOfType(MynosActionType.SkipCutscene))
			{
				SkipRunningEvents();
			}
			if (skipHandlers.ContainsKey(e.EventType))
			{
				runningEvents.Add(e);
			}

			List<EventDelegate> list;
			if (listeners.TryGetValue(e.EventType, out list))
			{
				foreach (EventDelegate listener in list.ToList())
				{
					listener(e);
				}
			}
			foreach (EventDelegate listener in listenersForAll.ToList())
			{
				listener(e);
			}
		}

		/// <summary>
		/// Hands each running event to its skip handler, marked as skipped; the events that the
		/// handlers send meanwhile are marked as skipped too.
		/// </summary>
		private void SkipRunningEvents()
		{
			List<MynosEvent> toSkip = runningEvents;
			runningEvents = new List<MynosEvent>();
			skipping = true;
			foreach (MynosEvent running in toSkip)
			{
				running.SetSkipped();
				skipHandlers[running.EventType](running);
			}
			skipping = false;
		}
	}
}
