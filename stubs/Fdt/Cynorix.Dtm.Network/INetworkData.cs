// Stand-in for the FDT 2 standard's Cynorix.Dtm.Network.INetworkData interface.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{
    public interface INetworkData
    {
        FdtList<BusCategory> ActiveProtocols { get; set; }
        event AddressInfoChangedEventHandler AddressInfoChanged;
        AddressInfo GetAddressInfo(System.Guid protocolId);
        NetworkDataInfo GetNetworkDataInfo(System.Guid protocolId);
        event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;
        void SetAddressInfo(AddressInfo deviceAddresses);
        void SetNetworkData(NetworkData networkData);
    }
}
