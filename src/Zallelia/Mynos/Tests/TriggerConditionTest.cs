using SharpUnit;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the filter on statements.
	/// </summary>
	public class TriggerConditionTest : MynosTestCase
	{
		/// <summary>
		/// Clean up: statements run unfiltered again.
		/// </summary>
		public override void TearDown()
		{
			base.TearDown();
			StatementExecutor.SetFilter(null);
		}
		
		/// <summary>
		/// Tests that while a savegame loads only the OnLoad script runs.
		/// </summary>
		[UnitTest()]
		public void TestOnLoadFilter()
		{
			StatementExecutor.SetFilter(new AlcatrazTriggerOnLoadFilter());
			StatementExecutor.ExecuteStatement(Game, "OnVisited", 0f, SetBoolBlock("visited"));
			StatementExecutor.ExecuteStatement(Game, "OnLoad", 0f, SetBoolBlock("loaded"));
			Game.EventManager.ProcessEvents();
			Assert.False(Game.VariableSystem.GetBoolValue("visited"));
			Assert.True(Game.VariableSystem.GetBoolValue("loaded"));
		}
		
		private StatementActionBlock SetBoolBlock(string variable)
		{
			StatementActionBlock block = new StatementActionBlock();
			block.ActionBlock.AddAction(new MynosEvent(MynosActionType.SetBool, new SetBoolActionData { VariableName = variable, VariableValue = true }));
			return block;
		}
	}
}
