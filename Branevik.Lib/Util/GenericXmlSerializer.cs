/*
 * Reads a file with XmlSerializer and returns its root object cast to T, closing the stream
 * afterwards.
 */
using System.IO;
using System.Xml.Serialization;

namespace Branevik.Lib.Util
{
	public static class GenericXmlSerializer<T>
	{
		public static T DeserializeFromXml(string fileName)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			using(Stream stream = File.OpenRead(fileName))
			{
				return (T)serializer.Deserialize(stream);
			}
		}
	}
}
