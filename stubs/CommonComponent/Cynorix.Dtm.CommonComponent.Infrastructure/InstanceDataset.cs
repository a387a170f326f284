// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>
    /// A DTM instance's data set kept in memory: one transaction at a time; closing it without commit
    /// restores the streams as they were when it started.
    /// </summary>
    public class InstanceDataset : IDataset
    {
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        private Dictionary<string, byte[]> _snapshot;

        public Guid FormatId { get; set; }

        public InstanceDataCollection InstanceData { get; } = new InstanceDataCollection();

        public LockResult StartTransaction()
        {
            if (!_lock.Wait(TimeSpan.FromSeconds(10)))
                return new LockResult(false, "The data set is locked by another transaction.");
            _snapshot = InstanceData.Keys.ToDictionary(k => k, k => InstanceData[k].ReadData());
            return new LockResult(true);
        }

        public void CloseTransaction(bool commit)
        {
            if (!commit)
            {
                foreach (var key in InstanceData.Keys.ToList())
                {
                    if (_snapshot.TryGetValue(key, out var data))
                        InstanceData[key].WriteData(data);
                    else
                        InstanceData.Remove(key);
                }
            }
            _snapshot = null;
            _lock.Release();
        }
    }
}
