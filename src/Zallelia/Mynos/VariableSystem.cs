using Zallelia.Mynos.Collections;
using Zallelia.Mynos.EventData;

namespace Zallelia.Mynos
{
	/// <summary>
	/// Keeps the game's variables and sets them on SetBool, SetInt and SetString; a change of a
	/// variable queues Bool-, Int- or StringVariableValueChanged with the variable's name.
	/// </summary>
	public class VariableSystem : MynosSystem
	{
		private VariableTable variableTable = new VariableTable();

		/// <summary>
		/// The table that holds the variables.
		/// </summary>
		public VariableTable VariableTable
		{
			get { return variableTable; }
		}

		/// <summary>
		/// Listens for the variable actions.
		/// </summary>
		public override void InitSystem(IGame game)
		{
			base.InitSystem(game);

			game.EventManager.RegisterListener(MynosActionType.SetBool, OnSetBool);
			game.EventManager.RegisterListener(MynosActionType.SetInt, OnSetInt);
			game.EventManager.RegisterListener(MynosActionType.SetString, OnSetString);
		}

		/// <summary>
		/// The bool variable's value; false when never set.
		/// </summary>
		public bool GetBoolValue(string variableName)
		{
			return variableTable.GetBoolValue(variableName);
		}

		/// <summary>
		/// The int variable's value; 0 when never set.
		/// </summary>
		public int GetIntValue(string variableName)
		{
			return variableTable.GetIntValue(variableName);
		}

		/// <summary>
		/// The string variable's value; empty when never set.
		/// </summary>
		public string GetStringValue(string variableName)
		{
			return variableTable.GetStringValue(variableName);
		}

		/// <summary>
		/// Sets the bool variable.
		/// </summary>
		public void SetBoolValue(string variableName, bool value)
		{
			bool changed = GetBoolValue(variableName) != value;
			variableTable.SetBoolValue(variableName, value);
			if (changed)
			{
				Game.EventManager.QueueEvent(MynosEventType.BoolVariableValueChanged, variableName, "VariableSystem.SetBoolValue");
			}
		}

		/// <summary>
		/// Sets the int variable.
		/// </summary>
		public void SetIntValue(string variableName, int value)
		{
			bool changed = GetIntValue(variableName) != value;
			variableTable.SetIntValue(variableName, value);
			if (changed)
			{
				Game.EventManager.QueueEvent(MynosEventType.IntVariableValueChanged, variableName, "VariableSystem.SetIntValue");
			}
		}

		/// <summary>
		/// Sets the string variable.
		/// </summary>
		public void SetStringValue(string variableName, string value)
		{
			bool changed = GetStringValue(variableName) != value;
			variableTable.SetStringValue(variableName, value);
			if (changed)
			{
				Game.EventManager.QueueEvent(MynosEventType.StringVariableValueChanged, variableName, "VariableSystem.SetStringValue");
			}
		}

		private void OnSetBool(MynosEvent e)
		{
			SetBoolActionData data = (SetBoolActionData)e.EventData;
			SetBoolValue(data.VariableName, data.VariableValue);
		}

		private void OnSetInt(MynosEvent e)
		{
			SetIntActionData data = (SetIntActionData)e.EventData;
			SetIntValue(data.VariableName, data.VariableValue);
		}

		private void OnSetString(MynosEvent e)
		{
			SetStringActionData data = (SetStringActionData)e.EventData;
			SetStringValue(data.VariableName, data.VariableValue);
		}
	}
}
