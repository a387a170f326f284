using Fdt;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Modbus;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;

namespace Telsarel.ModbusCouplerGtw.Dtm
{
    /// <summary>
    /// Sets the default Modbus TCP address that the device starts with.
    /// </summary>
    internal class NetworkData : CoreNetworkData
    {
        public NetworkData(ICoreDeviceModel coreDeviceModel)
            : base(coreDeviceModel)
        {
            // Replaces any address list the base class created for Modbus TCP, so this device
            // starts with exactly one address: the host's setting ModbusCouplerGtw.DefaultIpAddress
            // (the coupler's factory address is 192.168.1.202), else 127.0.0.1.
            _addressInfos[ModbusTCPInfo.ProtocolId].DeviceAddresses = new FdtList<DeviceAddress>
            {
                new DeviceAddress<ModbusDeviceTcpAddress>
                {
                    ProtocolSpecificDeviceAddress = new ModbusDeviceTcpAddress(System.Configuration.ConfigurationManager.AppSettings["ModbusCouplerGtw.DefaultIpAddress"] ?? "127.0.0.1")
                }
            };
        }
    }
}
