namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// An int, most often an entity id, and a flag.
	/// </summary>
	public class IntBoolData
	{
		/// <summary>
		/// Empty data.
		/// </summary>
		public IntBoolData()
		{
		}

		/// <summary>
		/// Data of the int and the flag.
		/// </summary>
		public IntBoolData(int intValue, bool boolValue)
		{
			Int = intValue;
			Bool = boolValue;
		}

		/// <summary>
		/// The int.
		/// </summary>
		public int Int { get; set; }

		/// <summary>
		/// The flag.
		/// </summary>
		public bool Bool { get; set; }
	}
}
