// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Fdt.Frame.Storage
{
    /// <summary>A DTM instance's persistent data kept by the frame.</summary>
    public interface IDataset
    {
        /// <summary>The format of the stored data (the device type's dataset format).</summary>
        Guid FormatId { get; set; }

        /// <summary>The named data streams of the instance.</summary>
        InstanceDataCollection InstanceData { get; }

        LockResult StartTransaction();

        /// <summary>Ends the transaction; false discards what was written in it.</summary>
        void CloseTransaction(bool commit);
    }
}
