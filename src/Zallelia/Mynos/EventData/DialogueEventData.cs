namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// An option of a dialogue, by the dialogue's name and the layer's and option's index.
	/// </summary>
	public class DialogueEventData
	{
		/// <summary>
		/// The dialogue's name.
		/// </summary>
		public string DialogueName { get; set; }

		/// <summary>
		/// The index of the layer.
		/// </summary>
		public int DialogueLayer { get; set; }

		/// <summary>
		/// The index of the option in the layer.
		/// </summary>
		public int DialogueOption { get; set; }
	}
}
