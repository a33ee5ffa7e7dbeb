// Stand-in for the Unity engine: a font (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// A font for texts.
	/// </summary>
	public class Font : Object
	{
	}
}
