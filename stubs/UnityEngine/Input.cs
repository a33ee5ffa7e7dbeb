// Stand-in for the Unity engine: mouse, keys and axes, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The input of the current frame. The host sets it; "Down" and "Up" compare it with the state
	/// at the end of the previous frame.
	/// </summary>
	public static class Input
	{
		private static readonly HashSet<int> buttons = new HashSet<int>();

		private static readonly HashSet<int> previousButtons = new HashSet<int>();

		private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		private static readonly HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();

		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed)
			{
				buttons.Add(button);
			}
			else
			{
				buttons.Remove(button);
			}
		}

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
			{
				keys.Add(key);
			}
			else
			{
				keys.Remove(key);
			}
		}

		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static bool GetMouseButton(int button)
		{
			return buttons.Contains(button);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return buttons.Contains(button) && !previousButtons.Contains(button);
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !buttons.Contains(button) && previousButtons.Contains(button);
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key) && !previousKeys.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !keys.Contains(key) && previousKeys.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		internal static void EndFrame()
		{
			previousButtons.Clear();
			previousButtons.UnionWith(buttons);
			previousKeys.Clear();
			previousKeys.UnionWith(keys);
		}
	}
}
