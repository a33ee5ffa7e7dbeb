using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// An entity id, a float (a speed or a distance) and a vector.
	/// </summary>
	public class IntFloatVector3FData
	{
		/// <summary>
		/// Empty data.
		/// </summary>
		public IntFloatVector3FData()
		{
		}

		/// <summary>
		/// Data of the entity id, the float and the vector.
		/// </summary>
		public IntFloatVector3FData(int intValue, float floatValue, Vector3F vector3F)
		{
			Int = intValue;
			Float = floatValue;
			Vector3F = vector3F;
		}

		/// <summary>
		/// The entity id.
		/// </summary>
		public int Int { get; set; }

		/// <summary>
		/// The float.
		/// </summary>
		public float Float { get; set; }

		/// <summary>
		/// The vector.
		/// </summary>
		public Vector3F Vector3F { get; set; }
	}
}
