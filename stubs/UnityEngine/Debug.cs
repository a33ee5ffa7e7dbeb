// Stand-in for the Unity engine: the log, printed to the console with its level.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Writes messages to the console with their level.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[Log] " + message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("[Error] " + message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine("[Exception] " + exception);
		}

		/// <summary>
		/// Draws a line in the editor's scene view; nothing is drawn here.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}
}
