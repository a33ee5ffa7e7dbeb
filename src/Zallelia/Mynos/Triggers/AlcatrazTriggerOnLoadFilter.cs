namespace Zallelia.Mynos.Triggers
{
	/// <summary>
	/// Set while a savegame loads: only a scene's OnLoad script, the trigger named OnLoad, runs.
	/// </summary>
	public class AlcatrazTriggerOnLoadFilter : IStatementFilter
	{
		/// <summary>
		/// The name of the trigger of a scene's OnLoad script.
		/// </summary>
		public const string OnLoadTrigger = "OnLoad";
		
		public bool Admits(string trigger, StatementActionBlock block)
		{
			return trigger == OnLoadTrigger;
		}
	}
}
