// Stand-in for the Unity engine: Color, an RGBA colour.
using System;

namespace UnityEngine
{
	/// <summary>
	/// An RGBA colour; the channels are kept as given, not clamped.
	/// </summary>
	[Serializable]
	public struct Color
	{
		/// <summary>
		/// Red channel.
		/// </summary>
		public float r;

		/// <summary>
		/// Green channel.
		/// </summary>
		public float g;

		/// <summary>
		/// Blue channel.
		/// </summary>
		public float b;

		/// <summary>
		/// Alpha channel.
		/// </summary>
		public float a;

		/// <summary>
		/// Creates a colour from its channels.
		/// </summary>
		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Solid white (1, 1, 1, 1).
		/// </summary>
		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		/// <summary>
		/// Solid blue (0, 0, 1, 1).
		/// </summary>
		public static Color blue
		{
			get { return new Color(0f, 0f, 1f, 1f); }
		}
	}
}
