// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{

    /// <summary>A device a device type supports on one bus, as the frame's catalogue lists it.</summary>
    [DataContract]
    public abstract class DeviceIdentInfo
    {
        protected DeviceIdentInfo(DeviceSupportLevel supportLevel)
        {
            SupportLevel = supportLevel;
        }

        [DataMember]
        public DeviceSupportLevel SupportLevel { get; set; }

        /// <summary>The protocol's identification of the device.</summary>
        public abstract ProtocolDeviceIdentInfo ProtocolIdentInfo { get; }
    }
}
