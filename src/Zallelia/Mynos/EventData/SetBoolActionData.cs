namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// The data of SetBool: a variable and its new value.
	/// </summary>
	public class SetBoolActionData
	{
		/// <summary>
		/// The variable's name.
		/// </summary>
		public string VariableName { get; set; }

		/// <summary>
		/// The new value.
		/// </summary>
		public bool VariableValue { get; set; }
	}
}
