/*
 * Defines the abstract DNP3 address, made of an addressing mode and a UInt16 target address, and
 * an IP form that adds host and port and renders itself as host:port.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dtm.Network.Dnp3;

namespace Cynorix.Dtm.Network.Dnp3
{
    [DataContract]
    public abstract class Dnp3DeviceAddress : ProtocolDeviceAddress
    {
        [DataMember(IsRequired = true)]
        public AddressingModeSelection AddressingModeSelection { get; set; }
        [DataMember(IsRequired = true)]
        public UInt16 TargetAddress { get; set; }
    }

    [DataContract]
    public class Dnp3DeviceIPAddress : Dnp3DeviceAddress
    {
        [DataMember(IsRequired = true)]
        public String IPAddressOrHostName { get; set; }
        /// <summary>
        /// Not required, so a missing port deserializes as 0.
        /// </summary>
        [DataMember(IsRequired = false)]
        public UInt16 Port { get; set; }

        protected override String TransformDeviceAddress()
        {
            // Example: host "rtu1" with port 20000 gives "rtu1:20000", an unset port gives
            // "rtu1:0", and a null host gives ":20000".
            return IPAddressOrHostName + ":" + Port;
        }
    }
}
