// Stand-in for the Unity engine: an object's shape for raycasts.
namespace UnityEngine
{
	/// <summary>
	/// The shape of an object that rays hit.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
