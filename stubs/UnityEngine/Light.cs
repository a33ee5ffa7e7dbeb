// Stand-in for the Unity engine: a light's colour and intensity (nothing is lit).
namespace UnityEngine
{
	/// <summary>
	/// A light: its colour, kept unclamped, and its intensity.
	/// </summary>
	public class Light : Behaviour
	{
		public Color color = Color.white;

		public float intensity = 1f;
	}
}
