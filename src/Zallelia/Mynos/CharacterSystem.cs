using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Knows the main character, kept in the reserved variable PlayerId, and the playable
	/// character before it, between which SwitchCharacter switches; and whether the main
	/// character is rooted in place.
	/// </summary>
	public class CharacterSystem : MynosSystem
	{
		private int otherCharacterId;

		/// <summary>
		/// The id of the character the player controls.
		/// </summary>
		public int MainCharacterId
		{
			get { return Game.VariableSystem.GetIntValue(ReservedVariable.PlayerId.ToString()); }
		}

		/// <summary>
		/// Whether the main character is held in place.
		/// </summary>
		public bool CharacterRootedInPlace { get; private set; }

		/// <summary>
		/// Listens for the character actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.SetMainCharacter, OnSetMainCharacter);
			game.EventManager.RegisterListener(MynosActionType.SwitchCharacter, OnSwitchCharacter);
			game.EventManager.RegisterListener(MynosActionType.RootCharacterInPlace, OnRootCharacterInPlace);
			game.EventManager.RegisterListener(MynosActionType.UnrootCharacter, OnUnrootCharacter);
		}

		/// <summary>
		/// Makes the character the main one; the main character before it becomes the other.
		/// </summary>
		private void SetMainCharacter(int id)
		{
			if (id != MainCharacterId)
			{
				otherCharacterId = MainCharacterId;
				Game.VariableSystem.SetIntValue(ReservedVariable.PlayerId.ToString(), id);
				Game.EventManager.QueueEvent(MynosEventType.MainCharacterChanged, id, "CharacterSystem.SetMainCharacter");
			}
		}

		private void OnSetMainCharacter(MynosEvent e)
		{
			SetMainCharacter((int)e.EventData);
		}

		/// <summary>
		/// Swaps the main and the other character, when there is another.
		/// </summary>
		private void OnSwitchCharacter(MynosEvent e)
		{
			if (otherCharacterId != 0)
			{
				SetMainCharacter(otherCharacterId);
				Game.EventManager.QueueEvent(MynosEventType.CharacterSwitched, MainCharacterId, "CharacterSystem.OnSwitchCharacter");
			}
		}

		private void OnRootCharacterInPlace(MynosEvent e)
		{
			CharacterRootedInPlace = true;
		}

		private void OnUnrootCharacter(MynosEvent e)
		{
			CharacterRootedInPlace = false;
		}
	}
}
