namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A float, most often a time, and a flag.
	/// </summary>
	public class FloatBoolData
	{
		/// <summary>
		/// The float.
		/// </summary>
		public float Float { get; set; }

		/// <summary>
		/// The flag.
		/// </summary>
		public bool Bool { get; set; }
	}
}
