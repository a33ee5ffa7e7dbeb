// Stand-in for the Unity engine: Vector2, a 2D vector.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// A 2D vector or point.
	/// </summary>
	[Serializable]
	public struct Vector2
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
		/// Creates a vector from its components.
		/// </summary>
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Length of the vector.
		/// </summary>
		public float magnitude
		{
			get { return (float)Math.Sqrt((double)x * x + (double)y * y); }
		}

		/// <summary>
		/// Subtracts b from a.
		/// </summary>
		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		/// <summary>
		/// "(x, y)" with one decimal.
		/// </summary>
		public override string ToString()
		{
			return string.Format("({0}, {1})", x.ToString("F1", CultureInfo.InvariantCulture), y.ToString("F1", CultureInfo.InvariantCulture));
		}
	}
}
