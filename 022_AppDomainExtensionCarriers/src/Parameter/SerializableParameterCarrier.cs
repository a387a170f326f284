/*
 * Wraps a [Serializable] value directly, so serializing the carrier serializes the value along
 * with it. On the receiving side the value is read back as the recorded ConcreteType, and Get
 * returns it cast to T.
 */
using System;
using System.Runtime.Serialization;

namespace AppDomainExtension.Carriers.Parameter
{
    [Serializable]
    internal class SerializableParameterCarrier<T> : ParameterCarrier<T>
    {
        private readonly object _serializableObject;

        internal SerializableParameterCarrier(T obj) : base(obj)
        {
            _serializableObject = obj;
        }

        protected SerializableParameterCarrier(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The base constructor runs first and sets ConcreteType, which is the type requested
            // when the value is read here.
            _serializableObject = info.GetValue("_serializableObject", ConcreteType);
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_serializableObject", _serializableObject);
        }

        public override T Get()
        {
            return (T) _serializableObject;
        }
    }
}
