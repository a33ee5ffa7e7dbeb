using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Makes a game object an entity: the id by which events and systems name it.
	/// </summary>
	public class EntityComponent : MonoBehaviour
	{
		/// <summary>
		/// The entity's id.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// The entity's id; the same value as Id.
		/// </summary>
		public int EntityId
		{
			get { return Id; }
		}
	}
}
