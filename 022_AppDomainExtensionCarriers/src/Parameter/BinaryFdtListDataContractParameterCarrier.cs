/*
 * Carries a list by serializing each element separately with DataContractSerializer into bytes.
 * For each element it records the runtime type and, when KnownTypesAnalyzer reports known types,
 * stores them keyed by that type. Binary serialization of the carrier writes the byte arrays, the
 * type list and the known-type map, plus the list's concrete type through the base class. Get
 * builds a new list of that concrete type and deserializes the elements in their original order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using AppDomainExtension.Utility;
using Cynorix.FrameComponent.Utilities;

namespace AppDomainExtension.Carriers.Parameter
{
    [Serializable]
    internal class BinaryFdtListDataContractParameterCarrier<T> : ParameterCarrier<T>
    {
        private readonly List<Type> _concreteDataContractTypes;
        private readonly Dictionary<Type, List<Type>> _knownTypes;
        private readonly List<byte[]> _serializableObject;

        internal BinaryFdtListDataContractParameterCarrier(T obj) : base(obj)
        {
            _serializableObject = new List<byte[]>();
            _concreteDataContractTypes = new List<Type>();
            _knownTypes = new Dictionary<Type, List<Type>>();

            // obj must be an IList, or the cast throws InvalidCastException. Each element must be
            // non-null, because GetType is called on it.
            var objAsList = (IList) obj;
            foreach (var item in objAsList)
            {
                Type concreteType = item.GetType();
                _concreteDataContractTypes.Add(concreteType);
                var kta = new KnownTypesAnalyzer();
                var kt = kta.GetKnownTypes(item);
                byte[] serializedItem;
                if (kt == null)
                {
                    serializedItem = BinaryDataContractHelper.Serialize(item);
                }
                else
                {
                    Type[] array = kt.ToArray();

                    // Elements of the same runtime type append to one entry, so repeats
                    // accumulate. For example, two items of type A that each report [B] leave A ->
                    // [B, B].
                    if (_knownTypes.ContainsKey(concreteType))
                    {
                        _knownTypes[concreteType].AddRange(array);
                    }
                    else
                    {
                        _knownTypes.Add(concreteType, new List<Type>(array));
                    }

                    serializedItem = BinaryDataContractHelper.Serialize(item, array);
                }

                _serializableObject.Add(serializedItem);
            }
        }

        protected BinaryFdtListDataContractParameterCarrier(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _serializableObject = (List<byte[]>) info.GetValue("_serializableObject", typeof (List<byte[]>));
            _concreteDataContractTypes = (List<Type>) info.GetValue("_concreteDataContractTypes", typeof (List<Type>));
            _knownTypes = (Dictionary<Type, List<Type>>) info.GetValue("_knownTypes",
                                                                       typeof (Dictionary<Type, List<Type>>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_serializableObject", _serializableObject);
            info.AddValue("_concreteDataContractTypes", _concreteDataContractTypes);
            info.AddValue("_knownTypes", _knownTypes);
        }

        public override T Get()
        {
            // The recorded list type needs a public parameterless constructor for
            // Activator.CreateInstance. An empty source gives an empty list of that type.
            var returnObject = (IList) Activator.CreateInstance(ConcreteType);

            int i = 0;
            foreach (byte[] serObj in _serializableObject)
            {
                // Both lists are filled in step by the constructor, so index i names the type of
                // the i-th byte array.
                Type concreteType = _concreteDataContractTypes[i];
                List<Type> knownTypes;
                // A type with no entry was serialized without known types, so it is read back the
                // same way.
                if (_knownTypes.TryGetValue(concreteType, out knownTypes))
                {
                    returnObject.Add(BinaryDataContractHelper.Deserialize<object>(
                        _concreteDataContractTypes[i], knownTypes.ToArray(), serObj));
                }
                else
                {
                    returnObject.Add(BinaryDataContractHelper.Deserialize<object>(
                        _concreteDataContractTypes[i], serObj));
                }
                i++;
            }

            return (T) returnObject;
        }
    }
}
