/*
 * Carries one DataContract object as an XML string made by DataContractHelper, along with any
 * known types that KnownTypesAnalyzer reports. Get deserializes the XML into the concrete type
 * recorded by the base class.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Cynorix.FrameComponent.Utilities;

namespace AppDomainExtension.Carriers.Parameter
{
    [Serializable]
    internal class DataContractParameterCarrier<T> : ParameterCarrier<T>
    {
        private readonly Type[] _knownTypes;
        private readonly string _xml;

        internal DataContractParameterCarrier(T obj) : base(obj)
        {
            var kta = new KnownTypesAnalyzer();
            // A null result selects the plain overload and leaves _knownTypes null. Get later uses
            // that null to pick the matching deserialize overload.
            if (kta.GetKnownTypes(obj) == null)
            {
                _xml = DataContractHelper.Serialize(obj);
            }
            else
            {
                _knownTypes = kta.GetKnownTypes(obj).ToArray();
                _xml = DataContractHelper.Serialize(obj, _knownTypes);
            }
        }

        protected DataContractParameterCarrier(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            _xml = info.GetString("_xml");
            // A null array is written and read back as null, so the known-types branch choice
            // survives the round trip.
            _knownTypes = (Type[]) info.GetValue("_knownTypes", typeof (Type[]));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("_xml", _xml);
            info.AddValue("_knownTypes", _knownTypes);
        }

        public override T Get()
        {
            if (_knownTypes == null)
            {
                return (T) DataContractHelper.Deserialize<object>(ConcreteType, _xml);
            }
            return (T) DataContractHelper.Deserialize<object>(ConcreteType, _knownTypes, _xml);
        }
    }
}
