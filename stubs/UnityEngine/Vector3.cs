// Stand-in for the Unity engine: Vector3, a 3D vector (left-handed, Y up).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 3D vector or point; == compares with Unity's tolerance.
	/// </summary>
	[Serializable]
	public struct Vector3
	{
		/// <summary>
		/// X component.
		/// </summary>
		public float x;

		/// <summary>
		/// Y component.
		/// </summary>
		public float y;

		/// <summary>
		/// Z component.
		/// </summary>
		public float z;

		/// <summary>
		/// Creates a vector from its components.
		/// </summary>
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// (0, 0, 0).
		/// </summary>
		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		/// <summary>
		/// (1, 1, 1).
		/// </summary>
		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}

		/// <summary>
		/// (0, 1, 0).
		/// </summary>
		public static Vector3 up
		{
			get { return new Vector3(0f, 1f, 0f); }
		}

		/// <summary>
		/// (1, 0, 0).
		/// </summary>
		public static Vector3 right
		{
			get { return new Vector3(1f, 0f, 0f); }
		}

		/// <summary>
		/// (0, 0, 1).
		/// </summary>
		public static Vector3 forward
		{
			get { return new Vector3(0f, 0f, 1f); }
		}

		/// <summary>
		/// Length of the vector.
		/// </summary>
		public float magnitude
		{
			get { return (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z); }
		}

		/// <summary>
		/// Squared length of the vector.
		/// </summary>
		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		/// <summary>
		/// The vector scaled to length 1, or zero when it is too short.
		/// </summary>
		public Vector3 normalized
		{
			get
			{
				float length = magnitude;
				if (length > 1e-5f)
				{
					return this / length;
				}
				return zero;
			}
		}

		/// <summary>
		/// Dot product.
		/// </summary>
		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>
		/// Cross product.
		/// </summary>
		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		/// <summary>
		/// Multiplies two vectors component by component.
		/// </summary>
		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		/// <summary>
		/// Distance between two points.
		/// </summary>
		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>
		/// Linear interpolation from a to b, t clamped to [0, 1].
		/// </summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>
		/// Unsigned angle in degrees between two directions.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			double denominator = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
			if (denominator < 1e-15)
			{
				return 0f;
			}
			double cos = Math.Max(-1.0, Math.Min(1.0, Dot(from, to) / denominator));
			return (float)(Math.Acos(cos) * 180.0 / Math.PI);
		}

		/// <summary>
		/// Adds two vectors.
		/// </summary>
		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		/// <summary>
		/// Subtracts b from a.
		/// </summary>
		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>
		/// Negates a vector.
		/// </summary>
		public static Vector3 operator -(Vector3 a)
		{
			return new Vector3(-a.x, -a.y, -a.z);
		}

		/// <summary>
		/// Scales a vector.
		/// </summary>
		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Scales a vector.
		/// </summary>
		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Divides a vector by a number.
		/// </summary>
		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		/// <summary>
		/// True when the vectors are closer than 1e-5 (Unity's tolerance).
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b)
		{
			return (a - b).sqrMagnitude < 9.99999944E-11f;
		}

		/// <summary>
		/// Negation of ==.
		/// </summary>
		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Exact equality of the components.
		/// </summary>
		public override bool Equals(object other)
		{
			if (!(other is Vector3))
			{
				return false;
			}
			Vector3 v = (Vector3)other;
			return x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
		}

		/// <summary>
		/// Hash of the components.
		/// </summary>
		public override int GetHashCode()
		{
			return HashCode.Combine(x, y, z);
		}

		/// <summary>
		/// "(x, y, z)" with one decimal.
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0}, {1}, {2})", x.ToString("F1", CultureInfo.InvariantCulture), y.ToString("F1", CultureInfo.InvariantCulture), z.ToString("F1", CultureInfo.InvariantCulture));
		}
	}
}
