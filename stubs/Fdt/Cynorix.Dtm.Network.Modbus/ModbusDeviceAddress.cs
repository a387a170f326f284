// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Modbus
{
    /// <summary>Base of the Modbus device addresses (serial and TCP).</summary>
    [DataContract]
    public abstract class ModbusDeviceAddress : ProtocolDeviceAddress
    {
        /// <summary>The Modbus unit (slave) address; null when not given.</summary>
        [DataMember]
        public byte? SlaveAddress { get; set; }
    }
}
