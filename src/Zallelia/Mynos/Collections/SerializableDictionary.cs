using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zallelia.Mynos.Collections
{
	/// <summary>
	/// A dictionary that the XmlSerializer can write and read, as a list of item elements each with
	/// a key and a value. Enumerating it gives its key/value pairs.
	/// </summary>
	public class SerializableDictionary<TKey, TValue> : ISerializableDictionary<TKey, TValue>, IXmlSerializable
	{
		private Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>();

		/// <summary>
		/// The dictionary that holds the entries.
		/// </summary>
		public Dictionary<TKey, TValue> Dictionary
		{
			get { return dictionary; }
		}

		/// <summary>
		/// The value under the key.
		/// </summary>
		public TValue GetValue(TKey key)
		{
			return dictionary[key];
		}

		/// <summary>
		/// Stores the value under the key, replacing one there.
		/// </summary>
		public void SetValue(TKey key, TValue value)
		{
			dictionary[key] = value;
		}

		/// <summary>
		/// The number of entries.
		/// </summary>
		public int GetCount()
		{
			return dictionary.Count;
		}

		/// <summary>
		/// Whether there is a value under the key.
		/// </summary>
		public bool ContainsKey(TKey key)
		{
			return dictionary.ContainsKey(key);
		}

		/// <summary>
		/// Adds a value under a new key.
		/// </summary>
		public void Add(TKey key, TValue value)
		{
			dictionary.Add(key, value);
		}

		/// <summary>
		/// Gets the value under the key, if there is one.
		/// </summary>
		public bool TryGetValue(TKey key, out TValue value)
		{
			return dictionary.TryGetValue(key, out value);
		}

		/// <summary>
		/// Removes the key and its value.
		/// </summary>
		public bool Remove(TKey key)
		{
			return dictionary.Remove(key);
		}

		/// <summary>
		/// Removes every entry.
		/// </summary>
		public void Clear()
		{
			dictionary.Clear();
		}

		/// <summary>
		/// Enumerates the key/value pairs.
		/// </summary>
		public Dictionary<TKey, TValue>.Enumerator GetEnumerator()
		{
			return dictionary.GetEnumerator();
		}

		IEnumerator ISerializableDictionary<TKey, TValue>.GetEnumerator()
		{
			return dictionary.GetEnumerator();
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads the entries from item elements, each with a key and a value element.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			bool empty = reader.IsEmptyElement;
			reader.Read();
			if (empty)
			{
				return;
			}
			reader.MoveToContent();
			while (reader.NodeType != XmlNodeType.EndElement)
			{
				reader.ReadStartElement("item");
				reader.ReadStartElement("key");
				TKey key = (TKey)keySerializer.Deserialize(reader);
				reader.ReadEndElement();
				reader.ReadStartElement("value");
				TValue value = (TValue)valueSerializer.Deserialize(reader);
				reader.ReadEndElement();
				reader.ReadEndElement();
				reader.MoveToContent();
				dictionary.Add(key, value);
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes each entry as an item element with a key and a value element.
		/// </summary>
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
			XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

			foreach (KeyValuePair<TKey, TValue> pair in dictionary)
			{
				writer.WriteStartElement("item");
				writer.WriteStartElement("key");
				keySerializer.Serialize(writer, pair.Key);
				writer.WriteEndElement();
				writer.WriteStartElement("value");
				valueSerializer.Serialize(writer, pair.Value);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
		}
	}
}
