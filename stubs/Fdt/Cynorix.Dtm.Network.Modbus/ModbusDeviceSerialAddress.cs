// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusDeviceSerialAddress, the FDT 2 Modbus annex's address on a serial line.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public class ModbusDeviceSerialAddress : ModbusDeviceAddress
    {
    }
}
