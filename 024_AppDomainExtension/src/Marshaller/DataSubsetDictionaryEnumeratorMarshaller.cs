/*
 * Adapts an enumerator of name-to-data-subset pairs into one that yields remoteable pairs. Moving,
 * resetting and disposing are passed straight to the wrapped enumerator, and each value is wrapped
 * only when Current is read.
 */
using System.Collections.Generic;

namespace AppDomainExtension.Marshaller
{
    internal class DataSubsetDictionaryEnumeratorMarshaller : MarshallerBase, IEnumerator<KeyValuePair<string, IDataSubsetRemoteable>>
    {
        private readonly IEnumerator<KeyValuePair<string, Fdt.Frame.Storage.IDataSubset>> _realEnumerator;

        public DataSubsetDictionaryEnumeratorMarshaller(IEnumerator<KeyValuePair<string, Fdt.Frame.Storage.IDataSubset>> realEnumerator)
        {
             _realEnumerator = realEnumerator;
        }

        #region Implementation of IEnumerator

        public void Dispose()
        {
            _realEnumerator.Dispose();
        }

        public bool MoveNext()
        {
            return _realEnumerator.MoveNext();
        }

        public void Reset()
        {
            _realEnumerator.Reset();
        }

        public KeyValuePair<string, IDataSubsetRemoteable> Current
        {
            get
            {
                // Each read builds a new DataSubsetMarshaller around the current value, so two
                // reads of Current at the same position return distinct wrapper objects.
                return new KeyValuePair<string, IDataSubsetRemoteable>(_realEnumerator.Current.Key, new DataSubsetMarshaller(_realEnumerator.Current.Value));
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get { return Current; }
        }

        #endregion
    }
}
