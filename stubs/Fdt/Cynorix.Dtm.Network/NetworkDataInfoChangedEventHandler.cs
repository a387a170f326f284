// Stand-in for the FDT 2 standard's NetworkDataInfoChangedEventHandler delegate.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{
    public delegate void NetworkDataInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);
}
