using SharpUnit;
using Zallelia.Mynos.EventData;
using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for executing statements.
	/// </summary>
	public class TriggerStatementTest : MynosTestCase
	{
		/// <summary>
		/// Tests that a block's actions run in order, under its source name, held back by a Wait.
		/// </summary>
		[UnitTest()]
		public void TestExecuteStatement()
		{
			StatementActionBlock block = new StatementActionBlock();
			block.SourceName = "Script";
			block.ActionBlock.AddAction(new MynosEvent(MynosActionType.SetBool, new SetBoolActionData { VariableName = "first", VariableValue = true }));
			block.ActionBlock.AddAction(new MynosEvent(MynosActionType.Wait, 1f));
			block.ActionBlock.AddAction(new MynosEvent(MynosActionType.SetBool, new SetBoolActionData { VariableName = "second", VariableValue = true }));
			StatementExecutor.ExecuteStatement(Game, null, 0f, block);
			
			Game.EventManager.ProcessEvents();
			Assert.True(Game.VariableSystem.GetBoolValue("first"));
			Assert.False(Game.VariableSystem.GetBoolValue("second"));
			Game.EventManager.ProcessEvents(1f, false);
			Assert.True(Game.VariableSystem.GetBoolValue("second"));
			Assert.Equal("Script", block.ActionBlock.Actions[2].EventSource);
		}
	}
}
