// Stand-in for the Unity engine: textures, kept as their size (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// An image of a size in pixels.
	/// </summary>
	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}

	/// <summary>
	/// A texture made in code or loaded from an image.
	/// </summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
