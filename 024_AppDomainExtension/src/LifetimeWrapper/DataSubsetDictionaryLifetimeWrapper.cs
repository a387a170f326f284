/*
 * Implements IDataSubsetDictionary over a DataSubsetDictionaryProxy held by the base class.
 * Members that return a subset cast the proxy's result to DataSubsetProxy and put it in a new
 * DataSubsetLifetimeWrapper, so every call yields a fresh wrapper. Members that return bool or
 * nothing pass straight through to the proxy.
 */
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;
using AppDomainExtension.Proxy;
using System.Collections.Generic;
using System.Collections;

namespace AppDomainExtension.LifetimeWrapper
{
    /// <summary>
    /// Wraps the subsets that the indexer, Add and TryGetValue return. The enumerator hands back
    /// what the proxy gives, without wrapping it.
    /// </summary>
    internal class DataSubsetDictionaryLifetimeWrapper : LifetimeWrapperBase<DataSubsetDictionaryProxy>, IDataSubsetDictionary
    {
        internal DataSubsetDictionaryLifetimeWrapper(DataSubsetDictionaryProxy proxy)
            : base(proxy)
        {
        }

        public IDataSubset this[string key]
        {
            get
            {
                // There is no null check here, unlike TryGetValue: whatever the proxy returns is
                // cast and wrapped, and a result of another type makes the cast throw
                // InvalidCastException.
                return new DataSubsetLifetimeWrapper((DataSubsetProxy) Proxy[key]);
            }
        }

        public IEnumerator<KeyValuePair<string, IDataSubset>> GetEnumerator()
        {
            return Proxy.GetEnumerator();
        }

	    IEnumerator IEnumerable.GetEnumerator()
	    {
		    // The non-generic enumerator routes through the generic one, so both yield the same
		    // pairs.
		    return GetEnumerator();
	    }

	    public IDataSubset Add(string key, byte[] data)
        {
            return new DataSubsetLifetimeWrapper((DataSubsetProxy) Proxy.Add(key, data));
        }

        public IDataSubset Add(string key, byte[] data, string descriptor)
        {
            return new DataSubsetLifetimeWrapper((DataSubsetProxy) Proxy.Add(key, data, descriptor));
        }

        public bool Remove(string key)
        {
            return Proxy.Remove(key);
        }

        public void Clear()
        {
            Proxy.Clear();
        }

        public bool ContainsKey(string key)
        {
            return Proxy.ContainsKey(key);
        }

        public bool TryGetValue (string key, out IDataSubset dataSubset)
        {
            // The subset produced through the out parameter is wrapped when one is found.
            IDataSubset subset;
            bool found = Proxy.TryGetValue(key, out subset);
            // On a miss the out value is set to null rather than to whatever the proxy wrote into
            // its own out parameter.
            dataSubset = found ? new DataSubsetLifetimeWrapper((DataSubsetProxy) subset) : null;
            return found;
        }
    }
}
