// Stand-in for Cynorix.Dtm.Network.INetworkData, an interface of the FDT 2 standard (only what the parts call).
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{
    public interface INetworkData
    {
        FdtList<BusCategory> ActiveProtocols { get; set; }
        AddressInfo GetAddressInfo(Guid protocolId);
        NetworkDataInfo GetNetworkDataInfo(Guid protocolId);
    }
}
