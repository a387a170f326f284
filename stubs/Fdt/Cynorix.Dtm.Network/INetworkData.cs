// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Fdt;

namespace Cynorix.Dtm.Network
{

    /// <summary>A DTM's network data: its protocols and its addresses in them.</summary>
    public interface INetworkData
    {
        FdtList<BusCategory> ActiveProtocols { get; set; }

        AddressInfo GetAddressInfo(Guid protocolId);

        void SetAddressInfo(AddressInfo addressInfo);

        NetworkDataInfo GetNetworkDataInfo(Guid protocolId);

        void SetNetworkData(NetworkData networkData);

        event AddressInfoChangedEventHandler AddressInfoChanged;

        event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;
    }
}
