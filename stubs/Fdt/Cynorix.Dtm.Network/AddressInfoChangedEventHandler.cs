// Stand-in for Cynorix.Dtm.Network.AddressInfoChangedEventHandler, the FDT 2 standard's notice of changed device addresses.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{
    public delegate void AddressInfoChangedEventHandler(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses);
}
