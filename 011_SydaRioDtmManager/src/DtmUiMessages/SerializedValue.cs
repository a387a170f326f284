/*
 * Holds an arbitrary object as DataContractSerializer bytes plus the assembly-qualified name of
 * its runtime type, so it can travel inside data contract messages and be rebuilt later. Equality
 * compares the type name and the bytes, not the rebuilt objects.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class SerializedValue
    {
        public SerializedValue()
        {
            // A new instance has no type and no bytes; two such instances compare equal.
            ValueType = null;
        }

        [DataMember]
        public byte[] Value
        {
            get;
            private set;
        }

        [DataMember]
        public string ValueType
        {
            get;
            private set;
        }

        public void Serialize(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            var type = value.GetType();
            // Rejects values whose runtime type reports IsSerializable as false, before any state
            // changes.
            if (!type.IsSerializable)
            {
                throw new ArgumentException("The object is not serializable.", "value");
            }

            // The runtime type, not a declared one, is stored and given to the serializer, so a
            // derived object keeps its own type.
            ValueType = type.AssemblyQualifiedName;
            var serializer = new DataContractSerializer(type);
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                Value = stream.ToArray();
            }
        }

        /// <summary>
        /// Uses the stored type when it resolves to T or a type assignable to T and falls back to T
        /// otherwise; the result is cast to T.
        /// </summary>
        public T Deserialize<T>()
        {
            // Type.GetType with false returns null for a name it cannot resolve, which selects the
            // T fallback instead of throwing; a null Value makes the MemoryStream constructor
            // throw.
            var storedType = ValueType != null ? Type.GetType(ValueType, false) : null;
            // Example: if the stored type is a subclass of T, the subclass is used; if it is
            // unrelated to T, T is used.
            var type = (storedType != null && typeof(T).IsAssignableFrom(storedType)) ? storedType : typeof(T);
            var serializer = new DataContractSerializer(type);
            using (var stream = new MemoryStream(Value, false))
            {
                return (T)serializer.ReadObject(stream);
            }
        }

        public static bool operator ==(SerializedValue a, SerializedValue b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // Casting to object keeps these null tests from calling this operator again.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            if (a.ValueType != b.ValueType)
            {
                return false;
            }

            if ((a.Value == null) && (b.Value == null))
            {
                return true;
            }

            if ((a.Value == null) || (b.Value == null))
            {
                return false;
            }

            if (a.Value.Length != b.Value.Length)
            {
                return false;
            }

            for (var i = 0; i < a.Value.Length; i++)
            {
                if (a.Value[i] != b.Value[i])
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator !=(SerializedValue a, SerializedValue b)
        {
            return !(a == b);
        }

        public void CopyFrom(SerializedValue other)
        {
            ValueType = other.ValueType;
            // The byte array reference is shared, not copied.
            Value = other.Value;
        }
    }
}
