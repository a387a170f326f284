/*
 * Converts objects to and from DataContract XML strings. The serializer is built from the object's
 * runtime type, optionally with extra known types. Each Deserialize overload reads with either T,
 * an explicit type, or a type plus known types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;


namespace SydaRio.DtmManager.Utils {
  internal static class DataContractHelper {
    #region Methods

    /// <summary>
    /// The serializer is built from the runtime type, so a null obj throws at GetType.
    /// </summary>
    public static string Serialize(object obj) {
      var sb = new StringBuilder();
      var serializer = new DataContractSerializer(obj.GetType());
      // The invariant culture keeps the text writer's formatting the same on every machine.
      using (var textWriter = new StringWriter(sb, CultureInfo.InvariantCulture)) {
        // The XmlWriter is disposed before sb is read, which flushes any buffered XML into the
        // builder.
        using (var xmlWriter = XmlWriter.Create(textWriter)) {
          serializer.WriteObject(xmlWriter, obj);
        }
      }
      return sb.ToString();
    }

    /// <summary>
    /// The known types let members declared as a base type hold derived instances.
    /// </summary>
    public static string Serialize(object obj, IEnumerable<Type> knownTypes) {
      var sb = new StringBuilder();
      var serializer = new DataContractSerializer(obj.GetType(), knownTypes);
      using (var textWriter = new StringWriter(sb, CultureInfo.InvariantCulture)) {
        using (var xmlWriter = XmlWriter.Create(textWriter)) {
          serializer.WriteObject(xmlWriter, obj);
        }
      }
      return sb.ToString();
    }

    public static T Deserialize<T>(string xml) where T : class {
      Type type = typeof(T);
      using (var textReader = new StringReader(xml)) {
        using (var xmlReader = XmlReader.Create(textReader)) {
          var typeSerializer = new DataContractSerializer(type);
          return (T)typeSerializer.ReadObject(xmlReader);
        }
      }
    }

    /// <summary>
    /// The root type to read may differ from T, for example a derived class; the result is then
    /// cast to T, which throws if the types don't match.
    /// </summary>
    public static T Deserialize<T>(Type type, string xml) where T : class {
      using (var textReader = new StringReader(xml)) {
        using (var xmlReader = XmlReader.Create(textReader)) {
          var typeSerializer = new DataContractSerializer(type);
          return (T)typeSerializer.ReadObject(xmlReader);
        }
      }
    }

    public static T Deserialize<T>(Type type, IEnumerable<Type> knownTypes, string xml) where T : class {
      using (var textReader = new StringReader(xml)) {
        using (var xmlReader = XmlReader.Create(textReader)) {
          var typeSerializer = new DataContractSerializer(type, knownTypes);
          return (T)typeSerializer.ReadObject(xmlReader);
        }
      }
    }

    #endregion
  }
}
