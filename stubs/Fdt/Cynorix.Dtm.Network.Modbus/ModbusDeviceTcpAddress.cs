// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusDeviceTcpAddress, the FDT 2 Modbus annex's TCP address (host, port, unit id) (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public class ModbusDeviceTcpAddress : ModbusDeviceAddress
    {
        public ModbusDeviceTcpAddress()
        {
            AddressingMode = AddressingModeSelection.Ipv4;
        }

        public ModbusDeviceTcpAddress(string tcpAddress)
            : this()
        {
            TcpAddress = tcpAddress;
        }

        [DataMember]
        public string TcpAddress { get; set; }

        [DataMember]
        public int? TcpPort { get; set; }

        [DataMember]
        public int? SlaveAddress { get; set; }

        protected override string TransformDeviceAddress()
        {
            return TcpPort.HasValue ? TcpAddress + ":" + TcpPort.Value : TcpAddress;
        }
    }
}
