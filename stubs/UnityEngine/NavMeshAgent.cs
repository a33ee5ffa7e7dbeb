// Stand-in for the Unity engine: a navigation agent, without a navigation mesh.
namespace UnityEngine
{
	/// <summary>
	/// Walks its object straight to the destination at its speed each frame, facing the way it
	/// walks; there is no navigation mesh.
	/// </summary>
	public class NavMeshAgent : MonoBehaviour
	{
		private Vector3 destinationValue;

		public float speed = 3.5f;

		public float stoppingDistance;

		/// <summary>
		/// Whether the agent has a destination it walks to.
		/// </summary>
		public bool hasPath { get; private set; }

		/// <summary>
		/// The point the agent walks to.
		/// </summary>
		public Vector3 destination
		{
			get { return destinationValue; }
		}

		/// <summary>
		/// The distance left to the destination; 0 without a path.
		/// </summary>
		public float remainingDistance
		{
			get { return hasPath ? Vector3.Distance(transform.position, destinationValue) : 0f; }
		}

		/// <summary>
		/// Sets the destination and starts walking there.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			destinationValue = target;
			hasPath = true;
			return true;
		}

		/// <summary>
		/// Stops walking and drops the destination.
		/// </summary>
		public void ResetPath()
		{
			hasPath = false;
		}

		private void Update()
		{
			if (!hasPath)
			{
				return;
			}
			Vector3 direction = destinationValue - transform.position;
			float distance = direction.magnitude - stoppingDistance;
			float step = speed * Time.deltaTime;
			if (distance <= step)
			{
				// Arrived: the agent stands at the stopping distance and drops its path.
				if (distance > 0f)
				{
					transform.position = destinationValue - direction.normalized * stoppingDistance;
				}
				hasPath = false;
				return;
			}
			if (direction.x != 0f || direction.z != 0f)
			{
				transform.rotation = Quaternion.LookRotation(new Vector3(direction.x, 0f, direction.z));
			}
			transform.position += direction.normalized * step;
		}
	}
}
