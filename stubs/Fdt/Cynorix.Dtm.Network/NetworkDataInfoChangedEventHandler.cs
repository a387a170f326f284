// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{

    /// <summary>Raised when a DTM's network data in a protocol changed.</summary>
    public delegate void NetworkDataInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);
}
