// Stand-in for the DTM component runtime's dataset: the instance data of a DTM held in memory.
// A transaction locks the dataset for one caller; closing it without commit restores the data as
// it was when the transaction started.
using System;
using System.Collections.Generic;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DtmDataset : IDataset
    {
        private readonly DataSubsetDictionary _instanceData = new DataSubsetDictionary();
        private readonly object _lock = new object();
        private Dictionary<string, byte[]> _snapshot;

        public Guid FormatId { get; set; }

        public IDataSubsetDictionary InstanceData
        {
            get { return _instanceData; }
        }

        public LockResult StartTransaction()
        {
            lock (_lock)
            {
                if (_snapshot != null)
                {
                    return new LockResult(false) { Message = "The dataset is locked by another transaction." };
                }
                _snapshot = _instanceData.Copy();
                return new LockResult(true);
            }
        }

        public void CommitTransaction()
        {
            lock (_lock)
            {
                if (_snapshot != null)
                {
                    _snapshot = _instanceData.Copy();
                }
            }
        }

        public void CloseTransaction(bool commit)
        {
            lock (_lock)
            {
                if (_snapshot != null && !commit)
                {
                    _instanceData.Restore(_snapshot);
                }
                _snapshot = null;
            }
        }
    }
}
