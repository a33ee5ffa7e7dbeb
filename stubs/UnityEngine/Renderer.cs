// Stand-in for the Unity engine: what draws an object (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Draws its object.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;

		public Material sharedMaterial;
	}
}
