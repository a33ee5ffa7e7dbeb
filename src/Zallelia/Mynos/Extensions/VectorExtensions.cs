using UnityEngine;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.Extensions
{
	/// <summary>
	/// Conversions between the engine's vectors and the framework's.
	/// </summary>
	public static class VectorExtensions
	{
		/// <summary>
		/// The engine vector as a framework vector.
		/// </summary>
		public static Vector3F ToMynosVector(this Vector3 vector)
		{
			return new Vector3F(vector.x, vector.y, vector.z);
		}

		/// <summary>
		/// The framework vector as an engine vector.
		/// </summary>
		public static Vector3 ToUnityVector(this Vector3F vector)
		{
			return new Vector3(vector.X, vector.Y, vector.Z);
		}
	}
}
