// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    /// <summary>A Modbus TCP device address: IP address, port (null: 502) and unit address.</summary>
    [DataContract]
    public class ModbusDeviceTcpAddress : ModbusDeviceAddress
    {
        public ModbusDeviceTcpAddress(string tcpAddress)
        {
            TcpAddress = tcpAddress;
        }

        [DataMember]
        public string TcpAddress { get; set; }

        [DataMember]
        public int? TcpPort { get; set; }

        protected override string TransformDeviceAddress()
        {
            return TcpPort.HasValue ? TcpAddress + ":" + TcpPort.Value : TcpAddress;
        }
    }
}
