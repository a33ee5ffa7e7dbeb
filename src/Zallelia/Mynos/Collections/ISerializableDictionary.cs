/*
 * Declares keyed get, set, add, try-get, remove, count and clear operations for a dictionary-like
 * collection.
 */
using System.Collections;
using System.Collections.Generic;
using Zallelia.Mynos.Attributes;

namespace Zallelia.Mynos.Collections
{
	public interface ISerializableDictionary<TKey, TValue>
	{
		TValue GetValue (TKey key);
		void   SetValue (TKey key, TValue value);

		int  GetCount ();
		bool ContainsKey (TKey key);

		void Add (TKey key, TValue value);
		bool TryGetValue (TKey key, out TValue value);
		bool Remove (TKey key);
		void Clear ();

		/// <summary>
		/// Its GetEnumerator method is enough for foreach over a variable of this interface type,
		/// though it does not extend IEnumerable.
		/// </summary>
		IEnumerator GetEnumerator ();
	}
}
