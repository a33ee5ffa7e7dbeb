// Stand-in for the Unity engine: a material and its main texture (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// How a renderer draws; only its main texture is kept.
	/// </summary>
	public class Material : Object
	{
		public Texture mainTexture;
	}
}
