// Stands in for the FDT 2 standard's DeviceIdentInfo (Cynorix.Dtm): how a device of a supported type
// identifies itself on a bus. lorveZa.Model.Device.Fdt only stores it as JSON.
using System;
using System.Runtime.Serialization;
namespace Cynorix.Dtm
{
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
