// Stand-in for the DTM component runtime's dataset: the instance data of a DTM held in memory.
// A transaction locks the dataset for one caller; closing it without commit restores the data as
// it was when the transaction started.
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DtmDataset : IDataset
    {
        private readonly DataSubsetDictionary _instanceData = new DataSubsetDictionary();
        private readonly DataSubsetDictionary _bulkData = new DataSubsetDictionary();
        private readonly object _lock = new object();
        private Dictionary<string, byte[]> _snapshot;

        public Guid FormatId { get; set; }

        public IDataSubsetDictionary InstanceData
        {
            get { return _instanceData; }
        }

        public IDataSubsetDictionary BulkData
        {
            get { return _bulkData; }
        }

        public event TransactionStartedEventHandler TransactionStarted;

        public event TransactionCommittedEventHandler TransactionCommitted;

        public event TransactionClosedEventHandler TransactionClosed;

        public LockResult StartTransaction()
        {
            lock (_lock)
            {
                if (_snapshot != null)
                {
                    return new LockResult(false) { Message = "The dataset is locked by another transaction." };
                }
                _snapshot = _instanceData.Copy();
            }
            TransactionStarted?.Invoke();
            return new LockResult(true);
        }

        public void CommitTransaction()
        {
            var changed = new FdtList<DataSubsetInfo>();
            lock (_lock)
            {
                if (_snapshot == null)
                {
                    return;
                }
                var current = _instanceData.Copy();
                foreach (var subset in current)
                {
                    byte[] before;
                    bool same = _snapshot.TryGetValue(subset.Key, out before)
                                && (before == subset.Value || (before != null && subset.Value != null && before.SequenceEqual(subset.Value)));
                    if (!same)
                    {
                        changed.Add(new DataSubsetInfo());
                    }
                }
                _snapshot = current;
            }
            TransactionCommitted?.Invoke(changed);
        }

        public void CloseTransaction(bool commit)
        {
            lock (_lock)
            {
                if (_snapshot != null && !commit)
                {
                    _instanceData.Restore(_snapshot);
                }
                if (_snapshot == null)
                {
                    return;
                }
                _snapshot = null;
            }
            TransactionClosed?.Invoke();
        }
    }
}
