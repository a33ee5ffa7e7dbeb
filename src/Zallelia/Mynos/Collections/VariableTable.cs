using System.Collections;

namespace Zallelia.Mynos.Collections
{
	/// <summary>
	/// Bool, int and string variables by name, each type in its own table. A variable that was never
	/// set reads as false, 0 or the empty string.
	/// </summary>
	public class VariableTable : IVariableTable
	{
		private SerializableDictionary<string, bool> boolVariables = new SerializableDictionary<string, bool>();

		private SerializableDictionary<string, int> intVariables = new SerializableDictionary<string, int>();

		private SerializableDictionary<string, string> stringVariables = new SerializableDictionary<string, string>();

		/// <summary>
		/// The number of bool variables.
		/// </summary>
		public int BoolVarCount
		{
			get { return boolVariables.GetCount(); }
		}

		/// <summary>
		/// The number of int variables.
		/// </summary>
		public int IntVarCount
		{
			get { return intVariables.GetCount(); }
		}

		/// <summary>
		/// The number of string variables.
		/// </summary>
		public int StringVarCount
		{
			get { return stringVariables.GetCount(); }
		}

		/// <summary>
		/// The bool variable's value.
		/// </summary>
		public bool GetBoolValue(string variableName)
		{
			bool value;
			boolVariables.TryGetValue(variableName, out value);
			return value;
		}

		/// <summary>
		/// The int variable's value.
		/// </summary>
		public int GetIntValue(string variableName)
		{
			int value;
			intVariables.TryGetValue(variableName, out value);
			return value;
		}

		/// <summary>
		/// The string variable's value.
		/// </summary>
		public string GetStringValue(string variableName)
		{
			string value;
			if (!stringVariables.TryGetValue(variableName, out value))
			{
				value = string.Empty;
			}
			return value;
		}

		/// <summary>
		/// Sets the bool variable.
		/// </summary>
		public void SetBoolValue(string variableName, bool value)
		{
			boolVariables.SetValue(variableName, value);
		}

		/// <summary>
		/// Sets the int variable.
		/// </summary>
		public void SetIntValue(string variableName, int value)
		{
			intVariables.SetValue(variableName, value);
		}

		/// <summary>
		/// Sets the string variable.
		/// </summary>
		public void SetStringValue(string variableName, string value)
		{
			stringVariables.SetValue(variableName, value);
		}

		/// <summary>
		/// The bool variables as name/value pairs.
		/// </summary>
		public IEnumerable BoolVariables()
		{
			return boolVariables.Dictionary;
		}

		/// <summary>
		/// The int variables as name/value pairs.
		/// </summary>
		public IEnumerable IntVariables()
		{
			return intVariables.Dictionary;
		}

		/// <summary>
		/// The string variables as name/value pairs.
		/// </summary>
		public IEnumerable StringVariables()
		{
			return stringVariables.Dictionary;
		}

		/// <summary>
		/// The table of int variables itself.
		/// </summary>
		public ISerializableDictionary<string, int> GetSerializedIntVariables()
		{
			return intVariables;
		}
	}
}
