using UnityEngine;

namespace Zallelia.Mynos.Extensions
{
	/// <summary>
	/// Helpers for game objects.
	/// </summary>
	public static class GameObjectExtensions
	{
		/// <summary>
		/// The first component of type T on the object or, failing that, on its nearest parent that
		/// has one; null when none has.
		/// </summary>
		public static T GetComponentAtParents<T>(this GameObject gameObject) where T : Component
		{
			for (Transform current = gameObject.transform; current != null; current = current.parent)
			{
				T component = current.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return null;
		}
	}
}
