// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.IDataset interface.
using System;
using Fdt;

namespace Fdt.Frame.Storage
{
    public interface IDataset
    {
        IDataSubsetDictionary BulkData { get; }
        void CloseTransaction(bool commitData);
        void CommitTransaction();
        Guid FormatId { get; set; }
        IDataSubsetDictionary InstanceData { get; }
        LockResult StartTransaction();
        event TransactionClosedEventHandler TransactionClosed;
        event TransactionCommittedEventHandler TransactionCommitted;
        event TransactionStartedEventHandler TransactionStarted;
    }
}
