// Stand-in for the Unity engine: the screen's size and mode, set by the host or the game.
namespace UnityEngine
{
	/// <summary>
	/// The screen's size in pixels, its refresh rate and whether it is full screen.
	/// </summary>
	public static class Screen
	{
		static Screen()
		{
			width = 1024;
			height = 768;
		}

		public static int width { get; set; }

		public static int height { get; set; }

		public static bool fullScreen { get; set; }

		public static int refreshRate { get; private set; }

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			refreshRate = preferredRefreshRate;
		}
	}
}
