/*
 * Declares a store of named bool, int and string variables, with a count, a getter and a setter by
 * name, and a non-generic enumeration for each of the three types.
 */
using System.Collections;
using System.Collections.Generic;
using Zallelia.Mynos.Attributes;

namespace Zallelia.Mynos.Collections
{
	public interface IVariableTable
	{
		int BoolVarCount { get; }

		int IntVarCount { get; }

		int StringVarCount { get; }

		bool GetBoolValue (string variableName);

		int GetIntValue (string variableName);

		string GetStringValue (string variableName);

		void SetBoolValue (string variableName, bool value);

		void SetIntValue (string variableName, int value);

		void SetStringValue (string variableName, string value);

		IEnumerable BoolVariables ();

		IEnumerable IntVariables ();

		IEnumerable StringVariables ();
	}
}
