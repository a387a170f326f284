/*
 * Converts objects to and from the bytes that DataContractSerializer writes as XML into a memory
 * stream. Serialization always uses the object's runtime type as the root type, with or without
 * known types. Deserialization takes the root type from T or from an explicit Type, again with or
 * without known types, and casts the result to T.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace AppDomainExtension.Utility
{
    internal class BinaryDataContractHelper
    {
        public static byte[] Serialize(object obj)
        {
            // obj.GetType() throws NullReferenceException on null input, so callers must pass a
            // non-null object.
            var dcs = new DataContractSerializer(obj.GetType());
            using (var xmlStream = new MemoryStream())
            {
                dcs.WriteObject(xmlStream, obj);
                return xmlStream.ToArray();
            }
        }

        public static byte[] Serialize(object obj, Type[] knownTypes)
        {
            var dcs = new DataContractSerializer(obj.GetType(), knownTypes);
            using (var xmlStream = new MemoryStream())
            {
                dcs.WriteObject(xmlStream, obj);
                return xmlStream.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] data) where T : class
        {
            var type = typeof(T);
            T myResObj;
            using (var xmlStream = new MemoryStream(data))
            {
                myResObj = (T) new DataContractSerializer(type).ReadObject(xmlStream);
            }
            
            return myResObj; 
        }

        /// <summary>
        /// The explicit type lets a caller read a concrete type while asking for object as T. The
        /// cast throws InvalidCastException if the read object is not a T.
        /// </summary>
        public static T Deserialize<T>(Type type, byte[] data) where T : class
        {
            T myResObj;
            using (var xmlStream = new MemoryStream(data))
            {
                myResObj = (T) new DataContractSerializer(type).ReadObject(xmlStream);
            }
    
            return myResObj; 
        }

        /// <summary>
        /// knownTypes should list the types given at serialization; a type that the root contract
        /// does not name and that is absent here fails to read with a SerializationException.
        /// </summary>
        public static T Deserialize<T>(Type type, Type[] knownTypes, byte[] data) where T : class
        {
            T myResObj;
            using (var xmlStream = new MemoryStream(data))
            {
                myResObj = (T) new DataContractSerializer(type, knownTypes).ReadObject(xmlStream);
            }
    
            return myResObj;
        }
    }
}
