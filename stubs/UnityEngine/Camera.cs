// Stand-in for the Unity engine: a camera (nothing is rendered), and the rays through its screen.
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A camera; the main camera is the first enabled one tagged MainCamera.
	/// </summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public float far = 1000f;

		/// <summary>
		/// The part of the screen the camera draws to, in 0..1.
		/// </summary>
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera main
		{
			get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		/// <summary>
		/// The ray from the camera through a screen point (pixels, origin at the bottom left).
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float halfHeight = (float)System.Math.Tan(fieldOfView * 0.5f * System.Math.PI / 180.0);
			float aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width * 2f - 1f) * halfHeight * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * halfHeight;
			Vector3 direction = transform.rotation * new Vector3(x, y, 1f);
			return new Ray(transform.position, direction);
		}
	}
}
