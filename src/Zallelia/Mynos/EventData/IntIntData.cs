namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// Two ints, most often two entity ids.
	/// </summary>
	public class IntIntData
	{
		/// <summary>
		/// Empty data, both ints zero.
		/// </summary>
		public IntIntData()
		{
		}

		/// <summary>
		/// Data of the two ints.
		/// </summary>
		public IntIntData(int firstInt, int secondInt)
		{
			FirstInt = firstInt;
			SecondInt = secondInt;
		}

		/// <summary>
		/// The first int.
		/// </summary>
		public int FirstInt { get; set; }

		/// <summary>
		/// The second int.
		/// </summary>
		public int SecondInt { get; set; }
	}
}
