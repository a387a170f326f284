// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Fdt
{

    /// <summary>The address a parent gives a child DTM.</summary>
    [DataContract]
    public class DeviceAddressInfo
    {
        public DeviceAddressInfo(Guid dtmSystemTag, DeviceAddress address)
        {
            DtmSystemTag = dtmSystemTag;
            Address = address;
        }

        [DataMember]
        public Guid DtmSystemTag { get; set; }

        [DataMember]
        public DeviceAddress Address { get; set; }
    }
}
