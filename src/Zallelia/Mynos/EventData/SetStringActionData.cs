namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// The data of SetString: a variable and its new value.
	/// </summary>
	public class SetStringActionData
	{
		/// <summary>
		/// Empty data.
		/// </summary>
		public SetStringActionData()
		{
		}

		/// <summary>
		/// Data of the variable and the value.
		/// </summary>
		public SetStringActionData(string variableName, string variableValue)
		{
			VariableName = variableName;
			VariableValue = variableValue;
		}

		/// <summary>
		/// The variable's name.
		/// </summary>
		public string VariableName { get; set; }

		/// <summary>
		/// The new value.
		/// </summary>
		public string VariableValue { get; set; }
	}
}
