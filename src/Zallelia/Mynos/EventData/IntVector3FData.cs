using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// An entity id and a vector: a position, a rotation or a destination.
	/// </summary>
	public class IntVector3FData : IEntityData
	{
		/// <summary>
		/// Empty data.
		/// </summary>
		public IntVector3FData()
		{
		}

		/// <summary>
		/// Data of the entity id and the vector.
		/// </summary>
		public IntVector3FData(int intValue, Vector3F vector3F)
		{
			Int = intValue;
			Vector3F = vector3F;
		}

		/// <summary>
		/// The entity id.
		/// </summary>
		public int Int { get; set; }

		/// <summary>
		/// The vector.
		/// </summary>
		public Vector3F Vector3F { get; set; }

		int IEntityData.EntityId
		{
			get { return Int; }
		}
	}
}
