namespace Zallelia.Mynos.Dialogues
{
	/// <summary>
	/// An option of a dialogue layer: whether it is offered and its state.
	/// </summary>
	public class DialogueOption
	{
		public DialogueOption()
		{
			State = new DialogueOptionState();
			Enabled = true;
		}

		/// <summary>
		/// Whether the option is offered.
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// The option's state.
		/// </summary>
		public DialogueOptionState State { get; set; }
	}
}
