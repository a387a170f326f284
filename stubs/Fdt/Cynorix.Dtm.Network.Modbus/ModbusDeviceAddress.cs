// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusDeviceAddress, the FDT 2 Modbus annex's slave address.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public class ModbusDeviceAddress : ProtocolDeviceAddress
    {
    }
}
