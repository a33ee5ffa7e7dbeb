using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The shown inventory: the inventory system opens, closes, locks and inverts it.
	/// </summary>
	public abstract class InventoryComponent : MonoBehaviour
	{
		/// <summary>
		/// Shows the inventory.
		/// </summary>
		public abstract void Open();

		/// <summary>
		/// Hides the inventory.
		/// </summary>
		public abstract void Close();

		/// <summary>
		/// Locks or unlocks the inventory's buttons.
		/// </summary>
		public abstract void Lock(bool doLock);

		/// <summary>
		/// Swaps the mouse buttons of the inventory's buttons, or swaps them back.
		/// </summary>
		public abstract void InvertMouseInput(bool inverted);
	}
}
