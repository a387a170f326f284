/*
 * Converts objects to and from XML strings with DataContractSerializer. It writes through an
 * invariant-culture StringWriter and reads through an XmlReader over a StringReader. Each call
 * builds its own serializer, and the calls share no state. Overloads that take known types need
 * the same list on both sides for a graph to round-trip.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace SydaRio.DtmManager.Utils
{
	public static class DataContractHelper
	{
		public static string Serialize(object obj)
		{
			StringBuilder serializedObjectBuilder = new StringBuilder();
			// The contract comes from the runtime type, so a derived object is written under its
			// own contract; a null argument throws here.
			DataContractSerializer dataContractSerializer = new DataContractSerializer(obj.GetType());
			using (StringWriter stringWriter = new StringWriter(serializedObjectBuilder, CultureInfo.InvariantCulture))
			using (XmlWriter xmlObjectWriter = XmlWriter.Create(stringWriter))
			{
				// The XmlWriter is disposed before the builder is read, which flushes its buffered
				// output into the builder.
				dataContractSerializer.WriteObject(xmlObjectWriter, obj);
			}
			return serializedObjectBuilder.ToString();
		}

		public static string Serialize(object obj, Type[] knownTypes)
		{
			StringBuilder serializedObjectBuilder = new StringBuilder();
			DataContractSerializer dataContractSerializer = new DataContractSerializer(obj.GetType(), knownTypes);
			using (StringWriter stringWriter = new StringWriter(serializedObjectBuilder, CultureInfo.InvariantCulture))
			using (XmlWriter xmlObjectWriter = XmlWriter.Create(stringWriter))
			{
				dataContractSerializer.WriteObject(xmlObjectWriter, obj);
			}
			return serializedObjectBuilder.ToString();
		}

		public static T Deserialize<T>(string xml) where T : class
		{
			Type type = typeof(T);
			T obj;
			using (StringReader stringReader = new StringReader(xml))
			using (XmlReader xmlReader = XmlReader.Create(stringReader))
			{
				DataContractSerializer serializer = new DataContractSerializer(type);
				obj = (T)serializer.ReadObject(xmlReader);
			}
			return obj;
		}

		/// <summary>
		/// The root contract is the given type, which may differ from T; the cast throws
		/// InvalidCastException when the object read is not a T.
		/// </summary>
		public static T Deserialize<T>(Type type, string xml) where T : class
		{
			T obj;
			using (StringReader stringReader = new StringReader(xml))
			using (XmlReader xmlReader = XmlReader.Create(stringReader))
			{
				DataContractSerializer serializer = new DataContractSerializer(type);
				obj = (T)serializer.ReadObject(xmlReader);
			}
			return obj;
		}

		public static T Deserialize<T>(Type type, Type[] knownTypes, string xml) where T : class
		{
			T obj;
			using (StringReader stringReader = new StringReader(xml))
			using (XmlReader xmlReader = XmlReader.Create(stringReader))
			{
				DataContractSerializer serializer = new DataContractSerializer(type, knownTypes);
				obj = (T)serializer.ReadObject(xmlReader);
			}
			return obj;
		}
	}
}
