using System.Collections.Generic;

namespace Zallelia.Mynos.Extensions
{
	/// <summary>
	/// Helpers for dictionaries.
	/// </summary>
	public static class DictionaryExtensions
	{
		/// <summary>
		/// Stores the value under the key, replacing a value already there.
		/// </summary>
		public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			dictionary[key] = value;
		}
	}
}
