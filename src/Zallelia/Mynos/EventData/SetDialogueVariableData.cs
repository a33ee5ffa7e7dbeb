namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A variable of a dialogue and its new value.
	/// </summary>
	public class SetDialogueVariableData
	{
		/// <summary>
		/// The dialogue's name.
		/// </summary>
		public string DialogueName { get; set; }

		/// <summary>
		/// The variable's name.
		/// </summary>
		public string VariableName { get; set; }

		/// <summary>
		/// The new value.
		/// </summary>
		public bool Value { get; set; }
	}
}
