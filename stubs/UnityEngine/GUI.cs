// Stand-in for the Unity engine: the immediate mode GUI; nothing is drawn.
namespace UnityEngine
{
	/// <summary>
	/// Draws in OnGUI with the current colour; here the colour is kept and drawing does nothing.
	/// </summary>
	public static class GUI
	{
		public static Color color { get; set; }

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}
}
