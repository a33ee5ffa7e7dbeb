// Stand-in for the Unity engine: Ray, a half line from an origin.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A ray from an origin along a unit direction.
	/// </summary>
	[Serializable]
	public struct Ray
	{
		private Vector3 originValue;

		private Vector3 directionValue;

		/// <summary>
		/// Creates a ray; the direction is normalized.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction)
		{
			originValue = origin;
			directionValue = direction.normalized;
		}

		/// <summary>
		/// Start of the ray.
		/// </summary>
		public Vector3 origin
		{
			get { return originValue; }
			set { originValue = value; }
		}

		/// <summary>
		/// Unit direction of the ray.
		/// </summary>
		public Vector3 direction
		{
			get { return directionValue; }
			set { directionValue = value.normalized; }
		}

		/// <summary>
		/// The point at the given distance along the ray.
		/// </summary>
		public Vector3 GetPoint(float distance)
		{
			return originValue + directionValue * distance;
		}
	}
}
