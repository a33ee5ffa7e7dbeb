// Stand-in for the Unity engine: Rect, a 2D rectangle.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A rectangle given by its corner (x, y), width and height.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		private float xValue;

		private float yValue;

		private float widthValue;

		private float heightValue;

		/// <summary>
		/// Creates a rectangle from its corner and size.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
			xValue = x;
			yValue = y;
			widthValue = width;
			heightValue = height;
		}

		/// <summary>
		/// X of the corner.
		/// </summary>
		public float x
		{
			get { return xValue; }
			set { xValue = value; }
		}

		/// <summary>
		/// Y of the corner.
		/// </summary>
		public float y
		{
			get { return yValue; }
			set { yValue = value; }
		}

		/// <summary>
		/// Width.
		/// </summary>
		public float width
		{
			get { return widthValue; }
			set { widthValue = value; }
		}

		/// <summary>
		/// Height.
		/// </summary>
		public float height
		{
			get { return heightValue; }
			set { heightValue = value; }
		}

		/// <summary>
		/// Left edge (x).
		/// </summary>
		public float xMin
		{
			get { return xValue; }
		}

		/// <summary>
		/// Right edge (x + width).
		/// </summary>
		public float xMax
		{
			get { return xValue + widthValue; }
		}

		/// <summary>
		/// Lower edge (y).
		/// </summary>
		public float yMin
		{
			get { return yValue; }
		}

		/// <summary>
		/// Upper edge (y + height).
		/// </summary>
		public float yMax
		{
			get { return yValue + heightValue; }
		}

		/// <summary>
		/// Whether the point lies inside; the lower edges count, the upper edges do not.
		/// </summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		/// <summary>
		/// Whether the point's x and y lie inside.
		/// </summary>
		public bool Contains(Vector3 point)
		{
			return Contains(new Vector2(point.x, point.y));
		}
	}
}
