using SharpUnit;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for decisions. It holds no test: nothing in the game makes or handles a decision
	/// (MakeDecision and DecisionMade are enum members that no file sends or reads), so there is
	/// no decision system to test.
	/// </summary>
	public class DecisionSystemTest : TestCase
	{
	}
}
