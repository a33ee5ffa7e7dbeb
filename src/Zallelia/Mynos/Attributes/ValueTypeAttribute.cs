using System;

namespace Zallelia.Mynos.Attributes
{
	/// <summary>
	/// Names the type of the single value an action carries. Metadata only: nothing reads it at run
	/// time.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class ValueTypeAttribute : Attribute
	{
		/// <summary>
		/// Marks a member with the type of its value.
		/// </summary>
		public ValueTypeAttribute(Type valueType)
		{
			ValueType = valueType;
		}

		/// <summary>
		/// The type of the value.
		/// </summary>
		public Type ValueType { get; private set; }
	}
}
