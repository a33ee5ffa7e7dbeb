// Stand-in for the Unity engine: an animation, kept as its length (nothing moves).
namespace UnityEngine
{
	/// <summary>
	/// An animation of a length in seconds.
	/// </summary>
	public class AnimationClip : Object
	{
		public float length { get; set; }
	}
}
