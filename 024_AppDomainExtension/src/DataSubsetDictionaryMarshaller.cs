using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Fdt;
using Cynorix.Datatypes;
using Cynorix.Datatypes.Collections;
using Fdt.UtilityClasses;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Fdt.DeviceCommunication;
using Fdt.ModelExtension;
using Fdt.ModelExtension.Unit;
using Fdt.InformationExchange;
using Cynorix.Datatypes.Unit;
using Fdt.Parameter;
using Fdt.Diagnosis;
using Fdt.InformationExchange.Dataset;
using Cynorix.Communication;
using Fdt.Dim;
using Fdt.LogicalOperator;
using Fdt.Frame;
using Fdt.Expressions.List.DataList;
using Fdt.Expressions.StringExpressionCollection;
using AppDomainExtension;
using AppDomainExtension.Carriers.Void;
using AppDomainExtension.Carriers.Primitives;
using AppDomainExtension.UtilityClasses;
using AppDomainExtension.Proxy;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Manager;
using AppDomainExtension.Carriers.Array;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Interface;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    /// <summary>
    /// Callee-side wrapper that receives carrier arguments, calls the real dictionary, and returns
    /// each subset wrapped in its own marshaller.
    /// </summary>
    internal class DataSubsetDictionaryMarshaller : MarshallerBase<IDataSubsetDictionary>, IDataSubsetDictionaryRemoteable
    {
        internal DataSubsetDictionaryMarshaller(IDataSubsetDictionary realObject) :
            base(realObject)
        {
        }

        public IDataSubsetRemoteable Add(ParameterCarrier<string> key, ParameterCarrier<byte[]> data)
        {
            // The returned subset is wrapped, so the caller keeps a remote handle to it rather
            // than a copy.
            return new DataSubsetMarshaller(RealObject.Add(SafeGet(key), SafeGet(data)));
        }

        public IDataSubsetRemoteable Add(ParameterCarrier<string> key, ParameterCarrier<byte[]> data, ParameterCarrier<string> descriptor)
        {
            return new DataSubsetMarshaller(RealObject.Add(SafeGet(key), SafeGet(data), SafeGet(descriptor)));
        }

        public ParameterCarrier<bool> Remove(ParameterCarrier<string> key)
        {
            return InvokeSynchronous(RealObject.Remove, key);
        }

        public void Clear()
        {
            InvokeSynchronousVoid(RealObject.Clear);
        }

        public ParameterCarrier<bool> ContainsKey(ParameterCarrier<string> key)
        {
            return InvokeSynchronous(RealObject.ContainsKey, key);
        }

        public ParameterCarrier<bool> TryGetValue(ParameterCarrier<string> key, out IDataSubsetRemoteable dataSubset)
        {
            // The out subset comes back as a remoteable, so the caller side wraps it again in a
            // proxy.
            return InvokeSynchronous(RealObject.TryGetValue, key, out dataSubset);
        }

        public IDataSubsetRemoteable this[string key]
        {
            // The key arrives as a plain string here, unlike the other members, which take
            // carriers.
            get { return new DataSubsetMarshaller(RealObject[key]); }
        }

        public IEnumerator<KeyValuePair<string, IDataSubsetRemoteable>> GetEnumerator()
        {
            // Each pair's value is re-wrapped by the enumerator marshaller as it is enumerated.
            return new DataSubsetDictionaryEnumeratorMarshaller(RealObject.GetEnumerator());
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
