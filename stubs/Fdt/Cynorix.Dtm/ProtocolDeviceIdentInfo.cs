// Stand-in for Cynorix.Dtm.ProtocolDeviceIdentInfo, the FDT 2 base of a protocol's device identification; its public values come from the protocol's Transform methods (only what the parts call).
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class ProtocolDeviceIdentInfo
    {
        public Guid ProtocolId => GetProtocolId();

        public DeviceIdentValue<string> ManufacturerId => TransformManufacturerId();

        public DeviceIdentValue<string> DeviceTypeId => TransformDeviceTypeId();

        public DeviceIdentValue<string> SoftwareRevision => TransformSoftwareRevision();

        public DeviceIdentValue<string> HardwareRevision => TransformHardwareRevision();

        public DeviceIdentValue<string> ProtocolIdentificationProfile => TransformProtocolIdentificationProfile();

        public FdtList<DeviceIdentValue<string>> ProtocolSpecificProperties => TransformProtocolSpecificProperties();

        protected abstract Guid GetProtocolId();

        protected abstract DeviceIdentValue<string> TransformManufacturerId();

        protected abstract DeviceIdentValue<string> TransformDeviceTypeId();

        protected abstract DeviceIdentValue<string> TransformSoftwareRevision();

        protected abstract DeviceIdentValue<string> TransformHardwareRevision();

        protected abstract DeviceIdentValue<string> TransformProtocolIdentificationProfile();

        protected abstract FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties();

        /// <summary>Gives the value under the given semantic id (null stays null).</summary>
        protected static DeviceIdentValue<string> TransformSingleValue(string semanticId, DeviceIdentValue<string> value)
        {
            return value == null ? null : new DeviceIdentValue<string>(semanticId, value.Value);
        }
    }
}
