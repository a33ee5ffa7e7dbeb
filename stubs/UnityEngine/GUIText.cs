// Stand-in for the Unity engine: a text drawn over the screen (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// A text shown over the screen.
	/// </summary>
	public class GUIText : Behaviour
	{
		public string text = "";

		public Font font;

		public int fontSize;
	}
}
