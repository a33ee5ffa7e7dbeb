// Stand-in for the Unity engine: frame time.
namespace UnityEngine
{
	/// <summary>
	/// The length of the current frame, the time since start and the frame count.
	/// </summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }
	}
}
