// Stand-in for the Unity engine: a texture drawn over the screen (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// A texture shown over the screen.
	/// </summary>
	public class GUITexture : Behaviour
	{
	}
}
