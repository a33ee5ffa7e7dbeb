using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// An objective of a character, below the scene object "Objectives" (or below another
	/// objective); its children "Title" and "Description" carry its texts as TextComponents.
	/// </summary>
	public class ObjectiveComponent : MonoBehaviour
	{
		/// <summary>
		/// The entity id of the character whose objective it is.
		/// </summary>
		public int BelongsToCharacter;

		/// <summary>
		/// The spoken description.
		/// </summary>
		public AudioClip DescriptiveSound;
	}
}
