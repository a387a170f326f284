/*
 * Chooses a carrier from the runtime type of the value and returns null for null. The checks run
 * in order. Serializable non-generic types are carried as they are, and DataContract types are
 * carried as XML. Serializable generic types are carried as they are only when all their type
 * arguments are serializable. Instances of FdtList are carried element by element, and anything
 * else throws ArgumentException.
 */
using System;
using System.Runtime.Serialization;
using AppDomainExtension.Carriers.AbortCallback;
using Fdt;
using Cynorix.FrameComponent.Utilities;
using Cynorix.Communication;

namespace AppDomainExtension.Carriers.Parameter
{
    internal class ParameterCarrierFactory
    {
        public static ParameterCarrier<T> Create<T>(T obj)
        {
            if (null == obj)
            {
                return null;
            }

            var objType = obj.GetType();

            // DataContract 属性を持っているかどうかで判断する
            if (objType.IsSerializable && !objType.IsGenericType)
            {
                return new SerializableParameterCarrier<T>(obj);
            }
            if (Attribute.IsDefined(objType, typeof (DataContractAttribute)))
            {
                return new DataContractParameterCarrier<T>(obj);
            }
            if (objType.IsSerializable && objType.IsGenericType)
            {
                if (RecursiveIsSerializable(objType))
                {
                    return new SerializableParameterCarrier<T>(obj);
                }
                throw new ArgumentException("Type of obj is not supported.", "obj");
            }
            if (objType.GetGenericTypeDefinition() == typeof (FdtList<>))
            {
                return new FdtListDataContractParameterCarrier<T>(obj);
            }
            throw new ArgumentException("Type of obj is not supported.", "obj");
        }

        /// <summary>
        /// For a generic type, only its type arguments are judged, each one recursively. A
        /// non-generic type is judged by IsSerializable.
        /// </summary>
        private static bool RecursiveIsSerializable(Type type)
        {
            if (type.IsGenericType)
            {
                bool tempValue = true;
                foreach (Type innerType in type.GetGenericArguments())
                {
                    // Every argument is visited, nested ones too. For example,
                    // List<Dictionary<string, int>> checks Dictionary<string, int>, then string
                    // and int, so the result is true.
                    tempValue = RecursiveIsSerializable(innerType) && tempValue;
                }
                return tempValue;
            }

            return type.IsSerializable;
        }
    }
}
