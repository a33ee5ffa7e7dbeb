using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// Two entity ids and a vector.
	/// </summary>
	public class IntIntVector3FData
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
		/// The vector.
		/// </summary>
		public Vector3F Vector3F { get; set; }
	}
}
