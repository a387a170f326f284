/*
 * Network data for this DTM that, after base setup, replaces the system bus device address list
 * with one address, 1.
 */
using Cynorix.Dtm.Network;
using Telsarel.Core.Interfaces;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.HartMasterGtwDtm.Dtm
{
    internal class NetworkData : Telsarel.Core.Implementations.CoreNetworkData
    {
        public NetworkData(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
            // Relies on the base constructor having filled an entry keyed by
            // SystemBusInfo.ProtocolId.
            _addressInfos[SystemBusInfo.ProtocolId].DeviceAddresses = 
                new Fdt.FdtList<DeviceAddress>(
                    new DeviceAddress<SystemBusDeviceAddress>{
                        ProtocolSpecificDeviceAddress = new SystemBusDeviceAddress(1)
                    }
                );
        }
    }
}
