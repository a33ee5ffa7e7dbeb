using System.Xml.Serialization;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Something that happened or is to be done: a type (an action type, an event type or any
	/// object), its data, where it came from and how long it has been running. Two events are
	/// equal when their types and data are.
	/// </summary>
	[XmlInclude(typeof(MynosActionType))]
	[XmlInclude(typeof(MynosEventType))]
	[XmlInclude(typeof(IntVector3FData))]
	[XmlInclude(typeof(IntIntData))]
	[XmlInclude(typeof(LightData))]
	[XmlInclude(typeof(SetIntActionData))]
	public class MynosEvent
	{
		private bool skipped;

		/// <summary>
		/// An event without type or data, for the XmlSerializer (savegames).
		/// </summary>
		public MynosEvent()
		{
		}

		/// <summary>
		/// An event of the type, without data.
		/// </summary>
		public MynosEvent(object eventType)
			: this(eventType, null)
		{
		}

		/// <summary>
		/// An event of the type, with its data.
		/// </summary>
		public MynosEvent(object eventType, object eventData)
		{
			EventType = eventType;
			EventData = eventData;
		}

		/// <summary>
		/// The kind of event; listeners are registered for it.
		/// </summary>
		public object EventType { get; set; }

		/// <summary>
		/// The event's data; null for none.
		/// </summary>
		public object EventData { get; set; }

		/// <summary>
		/// Who sent the event, such as a system's method or a script's name.
		/// </summary>
		public string EventSource { get; set; }

		/// <summary>
		/// Seconds since the event was handed to its listeners, while it may still be skipped.
		/// </summary>
		public float EventAge { get; set; }

		/// <summary>
		/// Whether the event was handed on while skipping.
		/// </summary>
		public bool GetSkipped()
		{
			return skipped;
		}

		/// <summary>
		/// Marks the event as handed on while skipping.
		/// </summary>
		internal void SetSkipped()
		{
			skipped = true;
		}

		/// <summary>
		/// Whether the event is the given action.
		/// </summary>
		public bool IsActionOfType(MynosActionType actionType)
		{
			return EventType is MynosActionType && (MynosActionType)EventType == actionType;
		}

		public override bool Equals(object obj)
		{
			MynosEvent other = obj as MynosEvent;
			return other != null && Equals(EventType, other.EventType) && Equals(EventData, other.EventData);
		}

		public override int GetHashCode()
		{
			int hash = EventType == null ? 0 : EventType.GetHashCode();
			return hash * 31 + (EventData == null ? 0 : EventData.GetHashCode());
		}

		/// <summary>
		/// The event as "type (data) from source", for the log.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0} ({1}) from {2}", EventType, EventData, EventSource);
		}
	}
}
