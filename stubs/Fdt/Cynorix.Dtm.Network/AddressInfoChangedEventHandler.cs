// Stand-in for the FDT 2 standard's AddressInfoChangedEventHandler delegate.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{
    public delegate void AddressInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses);
}
