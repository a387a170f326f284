/*
 * Gives callers an ordinary IDataSubsetDictionary backed by an IDataSubsetDictionaryRemoteable.
 * Arguments are wrapped with ParameterCarrierFactory.Create and passed to the marshaller, and
 * returned subsets and enumerators are wrapped in DataSubsetProxy or
 * DataSubsetDictionaryEnumeratorProxy. It mirrors DataSubsetDictionaryMarshaller member for
 * member. For example, Add("a", bytes) becomes two carriers on this side and two unwrapped values
 * on the marshaller side.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;

using Fdt;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Cynorix.Communication;
using AppDomainExtension;
using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal class DataSubsetDictionaryProxy : ProxyBase<IDataSubsetDictionaryRemoteable>, IDataSubsetDictionary
    {
        internal DataSubsetDictionaryProxy(IDataSubsetDictionaryRemoteable marshaller) : 
            base(marshaller)
        {
        }

        #region IDataSubsetDictionary Members

        public IDataSubset Add(string key, byte[] data)
        {
            // Every Add builds a new DataSubsetProxy around the remoteable subset the marshaller
            // returns.
            return new DataSubsetProxy(Marshaller.Add(ParameterCarrierFactory.Create(key), ParameterCarrierFactory.Create(data)));
        }

        public IDataSubset Add(string key, byte[] data, string descriptor)
        {
            return new DataSubsetProxy(Marshaller.Add(ParameterCarrierFactory.Create(key), ParameterCarrierFactory.Create(data), ParameterCarrierFactory.Create(descriptor)));
        }

        public bool Remove(string key)
        {
            // The explicit type arguments fix the carrier types, string in and bool out, so the
            // helper returns a plain bool from the marshaller's ParameterCarrier<bool>.
            return InvokeSynchronous<string, bool>(Marshaller.Remove, key);
        }

        public void Clear()
        {
            InvokeSynchronousVoid(Marshaller.Clear);
        }

        public bool ContainsKey(string key)
        {
            return InvokeSynchronous<string, bool>(Marshaller.ContainsKey, key);
        }

        public bool TryGetValue(string key, out IDataSubset dataSubset)
        {
            return InvokeSynchronous(Marshaller.TryGetValue, key, out dataSubset);
        }

        #endregion

        #region IEnumerable<KeyValuePair<string,IDataSubset>> Members

        public IDataSubset this[string key]
        {
            // The key goes to the marshaller's string-keyed indexer without a carrier, and the
            // result is wrapped in a fresh DataSubsetProxy on each read.
            get { return new DataSubsetProxy(Marshaller[key]); }
        }

        public IEnumerator<KeyValuePair<string, IDataSubset>> GetEnumerator()
        {
            return new DataSubsetDictionaryEnumeratorProxy(Marshaller.GetEnumerator());
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic path reuses the generic one, so both hand out a
            // DataSubsetDictionaryEnumeratorProxy.
            return GetEnumerator();
        }

        #endregion
    }
}
