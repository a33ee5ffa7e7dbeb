// Stand-in for the Unity engine: layer names (the built-in layers only).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Layers by name.
	/// </summary>
	public struct LayerMask
	{
		private static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		/// <summary>
		/// The index of the layer with the name, or -1 when there is none.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(layerNames, layerName);
		}
	}
}
