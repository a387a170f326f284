// Stand-in for Fdt.Frame.Storage.IDataset, an interface of the FDT 2 standard (only what the parts call).
using System;

namespace Fdt.Frame.Storage
{
    public interface IDataset
    {
        Guid FormatId { get; set; }
        IDataSubsetDictionary InstanceData { get; }
        LockResult StartTransaction();
        void CommitTransaction();
        void CloseTransaction(bool commit);
    }
}
