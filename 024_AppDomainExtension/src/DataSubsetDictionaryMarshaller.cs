/*
 * Exposes an IDataSubsetDictionary through its remoteable interface. Each incoming call arrives
 * with carrier-wrapped arguments, which are unwrapped by SafeGet or by the base class's invoke
 * helpers before the wrapped dictionary is called. Subsets and enumerators coming back are wrapped
 * in new marshallers, so the caller receives remoteable objects. Plain results such as bool come
 * back inside carriers.
 */
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

using Fdt;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Cynorix.Communication;
using Fdt.Frame;
using AppDomainExtension;
using AppDomainExtension.Proxy;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal class DataSubsetDictionaryMarshaller : MarshallerBase<IDataSubsetDictionary>, IDataSubsetDictionaryRemoteable
    {
        internal DataSubsetDictionaryMarshaller(IDataSubsetDictionary realObject) :
            base(realObject)
        {
        }

        public IDataSubsetRemoteable Add(ParameterCarrier<string> key, ParameterCarrier<byte[]> data)
        {
            // A new DataSubsetMarshaller is created on every call, so two Adds or two indexer
            // reads yield distinct wrapper objects around whatever the dictionary returns.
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
            // The out type differs between the two interfaces, IDataSubset on the real dictionary
            // and IDataSubsetRemoteable here, so producing the out value is left to the
            // InvokeSynchronous overload that takes an out argument.
            return InvokeSynchronous(RealObject.TryGetValue, key, out dataSubset);
        }

        public IDataSubsetRemoteable this[string key]
        {
            // The indexer takes a plain string rather than a carrier, so the key is passed
            // straight to the real dictionary.
            get { return new DataSubsetMarshaller(RealObject[key]); }
        }

        public IEnumerator<KeyValuePair<string, IDataSubsetRemoteable>> GetEnumerator()
        {
            return new DataSubsetDictionaryEnumeratorMarshaller(RealObject.GetEnumerator());
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Routes non-generic enumeration through the generic method, so both paths hand out a
            // DataSubsetDictionaryEnumeratorMarshaller.
            return GetEnumerator();
        }
    }
}
