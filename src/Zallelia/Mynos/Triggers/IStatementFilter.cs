namespace Zallelia.Mynos.Triggers
{
	/// <summary>
	/// Decides which statements run while it is set on the StatementExecutor.
	/// </summary>
	public interface IStatementFilter
	{
		/// <summary>
		/// Whether the statement run by the named trigger may run.
		/// </summary>
		bool Admits(string trigger, StatementActionBlock block);
	}
}
