// Stand-in for the Unity engine: a texture drawn over the screen (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// A texture shown over the screen.
	/// </summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;

		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}
}
