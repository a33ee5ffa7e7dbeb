using System.Collections.Generic;

namespace Zallelia.Mynos.Triggers
{
	/// <summary>
	/// The actions of a statement, in the order they run.
	/// </summary>
	public class ActionBlock
	{
		/// <summary>
		/// The actions in order.
		/// </summary>
		public List<MynosEvent> Actions
		{
			get { return actions; }
		}
		
		/// <summary>
		/// The number of actions.
		/// </summary>
		public int ActionCount
		{
			get { return actions.Count; }
		}
		
		/// <summary>
		/// Appends the action.
		/// </summary>
		public void AddAction(MynosEvent action)
		{
			actions.Add(action);
		}
		
		private List<MynosEvent> actions = new List<MynosEvent>();
	}
}
