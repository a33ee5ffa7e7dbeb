using System.IO;
using System.Xml.Serialization;

namespace Zallelia.Mynos.Util
{
	/// <summary>
	/// Writes objects to files as XML and reads them back, through the XmlSerializer. A file is
	/// either plain XML (settings such as Input.myn) or XML encrypted with Encryption (savegames).
	/// </summary>
	public static class XmlPersistence
	{
		/// <summary>
		/// Reads the object of type T from the file: plain XML when plainXml is true, XML encrypted
		/// with Encryption otherwise.
		/// </summary>
		public static T ReadXmlFromFile<T>(string path, bool plainXml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			if (plainXml)
			{
				using (FileStream stream = File.OpenRead(path))
				{
					return (T)serializer.Deserialize(stream);
				}
			}
			string xml = Encryption.Decrypt(File.ReadAllBytes(path));
			using (StringReader reader = new StringReader(xml))
			{
				return (T)serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// Writes the object to the file, replacing it: as plain XML when plainXml is true, as XML
		/// encrypted with Encryption otherwise.
		/// </summary>
		public static void WriteXmlToFile<T>(string path, T data, bool plainXml)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			if (plainXml)
			{
				using (FileStream stream = File.Create(path))
				{
					serializer.Serialize(stream, data);
				}
				return;
			}
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, data);
				File.WriteAllBytes(path, Encryption.Encrypt(writer.ToString()));
			}
		}
	}
}
