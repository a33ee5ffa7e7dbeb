namespace Zallelia.Mynos.Math
{
	/// <summary>
	/// A position, rotation or direction in three floats, independent of the engine; two vectors
	/// are equal when their components are.
	/// </summary>
	public class Vector3F
	{
		/// <summary>
		/// The zero vector.
		/// </summary>
		public Vector3F()
		{
		}

		/// <summary>
		/// A vector of the given components.
		/// </summary>
		public Vector3F(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float X { get; set; }

		public float Y { get; set; }

		public float Z { get; set; }

		public override bool Equals(object obj)
		{
			Vector3F other = obj as Vector3F;
			return other != null && X == other.X && Y == other.Y && Z == other.Z;
		}

		public override int GetHashCode()
		{
			return X.GetHashCode() ^ (Y.GetHashCode() << 2) ^ (Z.GetHashCode() >> 2);
		}

		/// <summary>
		/// The vector as "(x, y, z)".
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0}, {1}, {2})", X, Y, Z);
		}
	}
}
