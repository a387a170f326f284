// Stand-in for Cynorix.Dtm.Network.Modbus.ModbusDeviceAddress, the FDT 2 Modbus annex's base of a Modbus device address (only what the parts call).
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Cynorix.Dtm.Network.Modbus
{
    [DataContract]
    public abstract class ModbusDeviceAddress : ProtocolDeviceAddress
    {
        public enum AddressingModeSelection
        {
            SlaveAddress,
            Ipv4,
            Ipv6,
            HostName,
        }

        [DataMember]
        public AddressingModeSelection AddressingMode { get; set; }

        /// <summary>Throws when the address is incomplete for its addressing mode.</summary>
        public void Verify()
        {
            if (string.IsNullOrEmpty(TransformDeviceAddress()))
            {
                throw new System.InvalidOperationException("The Modbus device address is incomplete.");
            }
        }
        /// <summary>The Modbus unit (slave) address; null when not given.</summary>
        [DataMember]
        public byte? SlaveAddress { get; set; }
    }
}
