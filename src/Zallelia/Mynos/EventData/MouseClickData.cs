using UnityEngine;
using Zallelia.Mynos.Math;

namespace Zallelia.Mynos.EventData
{
	/// <summary>
	/// A mouse click: where it was on the screen and in the world, and what it hit.
	/// </summary>
	public class MouseClickData
	{
		/// <summary>
		/// The position on the screen.
		/// </summary>
		public Vector2F ScreenPosition { get; set; }

		/// <summary>
		/// The position in the world.
		/// </summary>
		public Vector3F WorldPosition { get; set; }

		/// <summary>
		/// Everything the click's ray hit.
		/// </summary>
		public RaycastHit[] RayCastHits { get; set; }

		/// <summary>
		/// The object the click hit.
		/// </summary>
		public GameObject ClickedObject { get; set; }

		/// <summary>
		/// Whether the click was the second of a double click that may skip an effect.
		/// </summary>
		public bool DoubleClicked { get; set; }
	}
}
