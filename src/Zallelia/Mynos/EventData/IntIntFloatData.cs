namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// Two entity ids and a float.
	/// </summary>
	public class IntIntFloatData
	{
		/// <summary>
		/// The first int.
		/// </summary>
		public int FirstInt { get; set; }

		/// <summary>
		/// The second int.
		/// </summary>
		public int SecondInt { get; set; }

		/// <summary>
		/// The float.
		/// </summary>
		public float FloatValue { get; set; }
	}
}
