using System.Collections.Generic;
using UnityEngine;
using Zallelia.Mynos.Triggers;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Keeps the characters' items: a character's items are the int variables watched for it whose
	/// value is above zero. Opens, closes, locks and inverts the inventory component, and keeps the
	/// reserved variables Inventory, ItemSelected and TargetItemSelected.
	/// </summary>
	public class InventorySystem : MynosSystem
	{
		private Dictionary<int, List<string>> watchedVariables = new Dictionary<int, List<string>>();

		/// <summary>
		/// Whether the inventory's buttons are locked.
		/// </summary>
		public bool Locked { get; private set; }

		/// <summary>
		/// Whether the inventory's mouse buttons are swapped.
		/// </summary>
		public bool MouseInverted { get; private set; }

		/// <summary>
		/// Whether the inventory's character buttons may switch the character.
		/// </summary>
		public bool CharacterSwitchEnabled { get; private set; }

		/// <summary>
		/// Whether the inventory plays no sounds and speaks no lines.
		/// </summary>
		public bool Muted { get; set; }

		/// <summary>
		/// Selects no item and listens for the inventory actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			CharacterSwitchEnabled = true;
			Game.VariableSystem.SetStringValue(ReservedVariable.ItemSelected.ToString(), "None");
			Game.VariableSystem.SetStringValue(ReservedVariable.TargetItemSelected.ToString(), "None");

			game.EventManager.RegisterListener(MynosActionType.AddItem, OnAddItem);
			game.EventManager.RegisterListener(MynosActionType.RemoveItem, OnRemoveItem);
			game.EventManager.RegisterListener(MynosActionType.ShowInventory, OnShowInventory);
			game.EventManager.RegisterListener(MynosActionType.LockInventory, OnLockInventory);
			game.EventManager.RegisterListener(MynosActionType.ReverseMouseButtons, OnReverseMouseButtons);
			game.EventManager.RegisterListener(MynosActionType.EnableCharacterSwitch, OnEnableCharacterSwitch);
		}

		/// <summary>
		/// Makes the int variable one of the character's items (once).
		/// </summary>
		public void AddVariableToWatch(int characterId, string variableName)
		{
			List<string> names;
			if (!watchedVariables.TryGetValue(characterId, out names))
			{
				names = new List<string>();
				watchedVariables.Add(characterId, names);
			}
			if (!names.Contains(variableName))
			{
				names.Add(variableName);
			}
		}

		/// <summary>
		/// The names of the character's items, in watch order.
		/// </summary>
		public List<string> GetCurrentItemNames(int characterId)
		{
			List<string> items = new List<string>();
			List<string> names;
			if (watchedVariables.TryGetValue(characterId, out names))
			{
				foreach (string name in names)
				{
					if (Game.VariableSystem.GetIntValue(name) > 0)
					{
						items.Add(name);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// The number of the character's items.
		/// </summary>
		public int GetCurrentItemCount(int characterId)
		{
			return GetCurrentItemNames(characterId).Count;
		}

		/// <summary>
		/// The inventory component in the scene, or null.
		/// </summary>
		private InventoryComponent FindInventory()
		{
			return Object.FindObjectOfType(typeof(InventoryComponent)) as InventoryComponent;
		}

		private void OnAddItem(MynosEvent e)
		{
			Game.VariableSystem.SetIntValue((string)e.EventData, 1);
		}

		private void OnRemoveItem(MynosEvent e)
		{
			Game.VariableSystem.SetIntValue((string)e.EventData, 0);
		}

		/// <summary>
		/// Opens the inventory and then sets Inventory true, or closes it and then sets Inventory
		/// false (the component reads the variable to know whether it is open).
		/// </summary>
		private void OnShowInventory(MynosEvent e)
		{
			bool show = (bool)e.EventData;
			InventoryComponent inventory = FindInventory();
			if (inventory != null)
			{
				if (show)
				{
					inventory.Open();
				}
				else
				{
					inventory.Close();
				}
			}
			Game.VariableSystem.SetBoolValue(ReservedVariable.Inventory.ToString(), show && inventory != null);
		}

		private void OnLockInventory(MynosEvent e)
		{
			Locked = (bool)e.EventData;
			InventoryComponent inventory = FindInventory();
			if (inventory != null)
			{
				inventory.Lock(Locked);
			}
		}

		private void OnReverseMouseButtons(MynosEvent e)
		{
			MouseInverted = (bool)e.EventData;
			InventoryComponent inventory = FindInventory();
			if (inventory != null)
			{
				inventory.InvertMouseInput(MouseInverted);
			}
		}

		private void OnEnableCharacterSwitch(MynosEvent e)
		{
			CharacterSwitchEnabled = (bool)e.EventData;
		}
	}
}
