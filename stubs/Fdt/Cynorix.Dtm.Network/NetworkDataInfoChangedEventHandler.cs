// Stand-in for Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler, the FDT 2 standard's notice of changed network data.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{
    public delegate void NetworkDataInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);
}
