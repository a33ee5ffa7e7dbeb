// Stand-in for the Unity engine: raycasts against box colliders (no other physics).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Casts rays against the enabled box colliders of active objects.
	/// </summary>
	public static class Physics
	{
		/// <summary>
		/// Every hit along the ray up to the distance.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>().Where(b => b.enabled))
			{
				float hitDistance;
				if (box.bounds.IntersectRay(ray, out hitDistance) && hitDistance <= distance)
				{
					hits.Add(new RaycastHit(box, hitDistance, ray.GetPoint(hitDistance)));
				}
			}
			return hits.ToArray();
		}
	}

	/// <summary>
	/// Where a ray hit a collider.
	/// </summary>
	public struct RaycastHit
	{
		public RaycastHit(Collider collider, float distance, Vector3 point) : this()
		{
			this.collider = collider;
			this.distance = distance;
			this.point = point;
		}

		public Collider collider { get; private set; }

		public float distance { get; private set; }

		public Vector3 point { get; private set; }

		public Transform transform
		{
			get { return collider.transform; }
		}
	}

	/// <summary>
	/// A box around a centre, aligned with the axes.
	/// </summary>
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size) : this()
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; set; }

		public Vector3 size { get; set; }

		public Vector3 min
		{
			get { return center - size * 0.5f; }
		}

		public Vector3 max
		{
			get { return center + size * 0.5f; }
		}

		/// <summary>
		/// Whether the ray meets the box, and at what distance along it (slab test).
		/// </summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			float near = 0f;
			float far = float.MaxValue;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { min.x, min.y, min.z };
			float[] high = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (System.Math.Abs(direction[i]) < 1e-8f)
				{
					if (origin[i] < low[i] || origin[i] > high[i])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (low[i] - origin[i]) / direction[i];
				float t2 = (high[i] - origin[i]) / direction[i];
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	/// <summary>
	/// A box-shaped collider: its centre and size in the object's space.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;

		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box in world space, from the object's position and scale.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.TransformPoint(Vector3.one) - transform.TransformPoint(Vector3.zero);
				Vector3 worldSize = Vector3.Scale(size, new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), System.Math.Abs(scale.z)));
				return new Bounds(transform.TransformPoint(center), worldSize);
			}
		}
	}
}
