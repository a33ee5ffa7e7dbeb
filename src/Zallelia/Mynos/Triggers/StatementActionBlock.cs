namespace Zallelia.Mynos.Triggers
{
	/// <summary>
	/// A statement's actions and the name they are sent under, which a skip uses to find them.
	/// </summary>
	public class StatementActionBlock
	{
		/// <summary>
		/// The source name of the actions.
		/// </summary>
		public string SourceName { get; set; }
		
		/// <summary>
		/// The actions.
		/// </summary>
		public ActionBlock ActionBlock
		{
			get { return actionBlock; }
		}
		
		private ActionBlock actionBlock = new ActionBlock();
	}
}
