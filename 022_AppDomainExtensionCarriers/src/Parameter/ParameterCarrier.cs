/*
 * Abstract base for values that travel by binary serialization. It records the runtime type of the
 * wrapped value and writes it under the key ConcreteType. The deserialization constructor reads
 * that type back, and subclasses use it in Get.
 */
using System;
using System.Runtime.Serialization;

namespace AppDomainExtension.Carriers.Parameter
{
    [Serializable]
    internal abstract class ParameterCarrier<T> : ISerializable
    {
        protected Type ConcreteType;

        public abstract T Get();

        protected ParameterCarrier(object obj)
        {
            // obj must be non-null; subclasses rely on this runtime type rather than on T.
            ConcreteType = obj.GetType();
        }

        protected ParameterCarrier(SerializationInfo info, StreamingContext context)
        {
            ConcreteType = (Type) info.GetValue("ConcreteType", typeof (Type));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ConcreteType", ConcreteType);
        }
    }
}
