namespace Zallelia.Mynos.Math
{
	/// <summary>
	/// A point on the screen in two floats, independent of the engine.
	/// </summary>
	public class Vector2F
	{
		/// <summary>
		/// The zero vector.
		/// </summary>
		public Vector2F()
		{
		}

		/// <summary>
		/// A vector of the given components.
		/// </summary>
		public Vector2F(float x, float y)
		{
			X = x;
			Y = y;
		}

		public float X { get; set; }

		public float Y { get; set; }
	}
}
