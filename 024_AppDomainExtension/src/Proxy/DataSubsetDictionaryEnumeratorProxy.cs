/*
 * Adapts an enumerator of remoteable data subsets into an enumerator of IDataSubset by wrapping
 * each value in a DataSubsetProxy as it is read.
 */
using System.Collections.Generic;
using AppDomainExtension.Marshaller;
using Cynorix.Dtm;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace AppDomainExtension.Proxy
{
	internal class DataSubsetDictionaryEnumeratorProxy: IEnumerator<KeyValuePair<string, Fdt.Frame.Storage.IDataSubset>> {
		private readonly IEnumerator<KeyValuePair<string, IDataSubsetRemoteable>> _marshaller;

		public DataSubsetDictionaryEnumeratorProxy(IEnumerator<KeyValuePair<string, IDataSubsetRemoteable>> marshaller) {
			_marshaller = marshaller;
		}

    /// <summary>
    /// Finalization disconnects the wrapped enumerator as a MarshallerBase. This is separate from
    /// Dispose, which only disposes it.
    /// </summary>
    ~DataSubsetDictionaryEnumeratorProxy() {
      (_marshaller as MarshallerBase).Disconnect();
    }

    public void Dispose() {
      _marshaller.Dispose();
    }

    public bool MoveNext() {
      return _marshaller.MoveNext();
    }

    public void Reset() {
      _marshaller.Reset();
    }

    public KeyValuePair<string, IDataSubset> Current {
      get {
        // Each read of Current fetches the underlying Current twice and wraps the value in a new
        // DataSubsetProxy. Two reads at the same position therefore give distinct proxy objects.
        return new KeyValuePair<string, IDataSubset>(_marshaller.Current.Key, new DataSubsetProxy(_marshaller.Current.Value));
      }
    }

    object System.Collections.IEnumerator.Current {
      get {
        return this.Current;
      } 
    }
	} // class

} // namespace
