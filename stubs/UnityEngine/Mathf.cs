// Stand-in for the Unity engine: Mathf, the float maths helpers.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float maths helpers.
	/// </summary>
	public static class Mathf
	{
		/// <summary>
		/// Multiply degrees by this to get radians.
		/// </summary>
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		/// <summary>
		/// Multiply radians by this to get degrees.
		/// </summary>
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		/// <summary>
		/// Absolute value of f.
		/// </summary>
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		/// <summary>
		/// Clamps value between 0 and 1.
		/// </summary>
		public static float Clamp01(float value)
		{
			if (value < 0f)
			{
				return 0f;
			}
			if (value > 1f)
			{
				return 1f;
			}
			return value;
		}
	}
}
