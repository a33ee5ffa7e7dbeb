using System.Collections.Generic;

namespace Zallelia.Mynos.Dialogues
{
	/// <summary>
	/// The options offered together in a dialogue.
	/// </summary>
	public class DialogueLayer
	{
		public DialogueLayer()
		{
			Options = new List<DialogueOption>();
		}

		/// <summary>
		/// The layer's options.
		/// </summary>
		public List<DialogueOption> Options { get; set; }
	}
}
