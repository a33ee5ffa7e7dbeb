// Stand-in for the Unity engine: an object's animations.
namespace UnityEngine
{
	/// <summary>
	/// Plays the animation clips of an object.
	/// </summary>
	public class Animation : Behaviour
	{
	}
}
