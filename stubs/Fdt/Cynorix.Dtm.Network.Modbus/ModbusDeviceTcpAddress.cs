// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusDeviceTcpAddress, the FDT 2 Modbus annex's address on Modbus TCP.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public class ModbusDeviceTcpAddress : ModbusDeviceAddress
    {
    }
}
