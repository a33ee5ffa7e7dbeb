using SharpUnit;
using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos.Tests
{
	/// <summary>
	/// TestCase for the CharacterSystem.
	/// </summary>
	public class CharacterSystemTest : MynosTestCase
	{
		/// <summary>
		/// Tests switching between two characters, and rooting the main character.
		/// </summary>
		[UnitTest()]
		public void TestSwitchAndRoot()
		{
			CharacterSystem characterSystem = Game.SystemManager.GetSystem<CharacterSystem>();
			Game.EventManager.FireImmediately(MynosActionType.SetMainCharacter, 1);
			Game.EventManager.FireImmediately(MynosActionType.SetMainCharacter, 2);
			Assert.Equal(2, characterSystem.MainCharacterId);
			
			// The switch goes back to the main character before.
			Game.EventManager.FireImmediately(MynosActionType.SwitchCharacter, null);
			Assert.Equal(1, characterSystem.MainCharacterId);
			Assert.Equal(1, Game.VariableSystem.GetIntValue(ReservedVariable.PlayerId.ToString()));
			
			Game.EventManager.FireImmediately(MynosActionType.RootCharacterInPlace, null);
			Assert.True(characterSystem.CharacterRootedInPlace);
			Game.EventManager.FireImmediately(MynosActionType.UnrootCharacter, null);
			Assert.False(characterSystem.CharacterRootedInPlace);
		}
	}
}
