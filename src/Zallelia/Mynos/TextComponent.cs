using UnityEngine;

namespace Zallelia.Mynos
{
	/// <summary>
	/// The name of an object shown at the cursor: its text, and the id of the text in other languages.
	/// </summary>
	public class TextComponent : MonoBehaviour
	{
		/// <summary>
		/// The text in the language it is written in.
		/// </summary>
		public string Text;

		/// <summary>
		/// The id of the text among the language messages.
		/// </summary>
		public int Id;
	}
}
