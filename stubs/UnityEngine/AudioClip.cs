// Stand-in for the Unity engine: a sound, kept as its name and length (nothing is heard).
namespace UnityEngine
{
	/// <summary>
	/// A sound of a length in seconds.
	/// </summary>
	public class AudioClip : Object
	{
		public float length { get; set; }
	}
}
