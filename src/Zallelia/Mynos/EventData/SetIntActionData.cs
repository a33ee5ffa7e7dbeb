namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// The data of SetInt: a variable and its new value.
	/// </summary>
	public class SetIntActionData
	{
		/// <summary>
		/// Empty data.
		/// </summary>
		public SetIntActionData()
		{
		}

		/// <summary>
		/// Data of the variable and the value.
		/// </summary>
		public SetIntActionData(string variableName, int variableValue)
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
		public int VariableValue { get; set; }
	}
}
