/*
 * Holds an arbitrary object as DataContractSerializer bytes, together with the assembly-qualified
 * name of its runtime type, so it can travel inside other data contracts. Serialize fills both
 * fields and Deserialize reads them back. Equality and hashing compare the type name and the bytes
 * element by element.
 */
namespace SydaRio.DtmManager.DtmUiMessages
{
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    [DataContract]
    public class SerializedValue
    {
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An instance of a derived type never equals this one, even with identical fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return this == (SerializedValue) obj;
        }

        /// <summary>
        /// Derived only from the bytes and the type name, so values that == treats as equal get the
        /// same hash. For Value {1, 2}: 0*31+1 = 1, then 1*31+2 = 33, and 33*397 = 13101 is XORed
        /// with the hash of the type name.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int valueHash = 0;
                if (Value != null)
                {
                    foreach (byte b in Value)
                    {
                        valueHash = valueHash*31 + b;
                    }
                }

                return (valueHash*397) ^ (ValueType != null ? ValueType.GetHashCode() : 0);
            }
        }

        public SerializedValue()
        {
            ValueType = null;
        }

        [DataMember]
        public byte[] Value { get; private set; }

        [DataMember]
        public string ValueType { get; private set; }

        public void Serialize(object value)
        {
            if(value == null)
                throw new ArgumentNullException("value");
            Type type = value.GetType();
            if(!type.IsSerializable)
                throw new ArgumentException("The object is not serializable.", "value");

            // The assembly-qualified name lets Deserialize recover the runtime type even when it
            // is asked for a base type such as object.
            ValueType = type.AssemblyQualifiedName;

            DataContractSerializer serializer = new DataContractSerializer(type);

            using(MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                Value = stream.ToArray();
            }
        }

        public T Deserialize<T>()
        {
            // Type.GetType with throwOnError false gives null for a name it cannot resolve. In
            // that case, and when the stored type is not assignable to T, the serializer is built
            // for T itself.
            Type type = ValueType != null ? Type.GetType(ValueType, false) : null;
            if(type == null || !typeof(T).IsAssignableFrom(type))
                type = typeof(T);

            DataContractSerializer serializer = new DataContractSerializer(type);
            using(MemoryStream stream = new MemoryStream(Value, false))
            {
                return (T)serializer.ReadObject(stream);
            }
        }

        public static bool operator ==(SerializedValue a, SerializedValue b)
        {
            if(ReferenceEquals(a, b))
                return true;
            // Casting to object makes these null tests compare references instead of calling this
            // operator again.
            if((object)a == null || (object)b == null)
                return false;

            if(a.ValueType != b.ValueType)
                return false;
            if(a.Value == null && b.Value == null)
                return true;
            if(a.Value == null || b.Value == null)
                return false;
            if(a.Value.Length != b.Value.Length)
                return false;
            for(int i = 0;i < a.Value.Length;i++)
            {
                if(a.Value[i] != b.Value[i])
                    return false;
            }

            return true;
        }

        public static bool operator !=(SerializedValue a, SerializedValue b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Assigns the other instance's array reference, so both instances then share one byte
        /// array.
        /// </summary>
        public void CopyFrom(SerializedValue other)
        {
            ValueType = other.ValueType;
            Value = other.Value;
        }
    }
}
