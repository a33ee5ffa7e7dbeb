// Stand-in for the Unity engine: how an animation ends.
namespace UnityEngine
{
	/// <summary>
	/// Once stops at the clip's end (as Default does); Loop plays until stopped.
	/// </summary>
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2
	}
}
