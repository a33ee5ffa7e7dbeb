// Stand-in for the Unity engine: a source of sound (nothing is heard).
namespace UnityEngine
{
	/// <summary>
	/// A source of sound.
	/// </summary>
	public class AudioSource : Behaviour
	{
	}
}
