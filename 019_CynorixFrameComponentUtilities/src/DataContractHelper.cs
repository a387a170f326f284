using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Cynorix.FrameComponent.Utilities
{
    /// <summary>
    /// Provides functionality to serialize/deserialize an object.
    /// </summary>
    public static class DataContractHelper
    {
        #region DCS

        /// <summary>
        /// Serialize an object into the string.
        /// </summary>
        /// <param name="obj">Object to serialize</param>
        /// <returns></returns>
        public static string Serialize(object obj)
        {
            StringBuilder buffer = new StringBuilder();
            // The serializer is built from the runtime type, not the declared one, so a derived
            // instance is written under its own contract; obj must not be null or GetType throws.
            DataContractSerializer dcs = new DataContractSerializer(obj.GetType());

            // Invariant culture keeps numbers and dates in the XML independent of the current
            // thread culture.
            using (StringWriter sw = new StringWriter(buffer, CultureInfo.InvariantCulture))
            using (XmlWriter xw = XmlWriter.Create(sw))
            {
                // The XmlWriter must be disposed before reading the buffer, or buffered output may
                // be missing from the returned string.
                if (xw != null)
                    dcs.WriteObject(xw, obj);
            }

            // The text includes an XML declaration naming UTF-16, because the writer wraps a
            // StringWriter.
            return buffer.ToString();
        }

        /// <summary>
        /// Serialize an object to the string.
        /// </summary>
        /// <param name="obj">Object to serialize</param>
        /// <param name="knownTypes">Known types</param>
        /// <returns></returns>
        public static string Serialize(object obj, Type[] knownTypes)
        {
            StringBuilder buffer = new StringBuilder();
            // Known types are needed when members hold derived types that the root contract does
            // not declare; without them WriteObject throws.
            DataContractSerializer dcs = new DataContractSerializer(obj.GetType(), knownTypes);

            using (StringWriter sw = new StringWriter(buffer, CultureInfo.InvariantCulture))
            using (XmlWriter xw = XmlWriter.Create(sw))
            {
                if (xw != null)
                    dcs.WriteObject(xw, obj);
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Deserialize an object from the string.
        /// </summary>
        /// <typeparam name="T">Type of object</typeparam>
        /// <param name="xml">XML string</param>
        /// <returns></returns>
        public static T Deserialize<T>(string xml) where T : class
        {
            Type type = typeof (T);
            T result;
            using (StringReader input = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(input))
                result = (T) new DataContractSerializer(type).ReadObject(xmlReader);
            return result;
        }

        /// <summary>
        /// Deserialize an object from the string.
        /// </summary>
        /// <param name="type">Object type</param>
        /// <param name="xml">XML string</param>
        /// <returns></returns>
        public static T Deserialize<T>(Type type, string xml) where T : class
        {
            T result;
            using (StringReader input = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(input))
                result = (T) new DataContractSerializer(type).ReadObject(xmlReader);
            return result;
        }

        /// <summary>
        /// Deserialize an object from the string.
        /// </summary>
        /// <typeparam name="T">Type of object</typeparam>
        /// <param name="type">Object type</param>
        /// <param name="knownTypes">Known types</param>
        /// <param name="xml">XML string</param>
        /// <returns></returns>
        public static T Deserialize<T>(Type type, Type[] knownTypes, string xml) where T : class
        {
            T result;
            using (StringReader input = new StringReader(xml))
            using (XmlReader xmlReader = XmlReader.Create(input))
                result = (T) new DataContractSerializer(type, knownTypes).ReadObject(xmlReader);
            return result;
        }

        #endregion DCS
    }
}
