// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    /// <summary>
    /// Base of a protocol's device identification: the protocol fills the standard fields through the
    /// Transform methods, which the frame reads through the public properties.
    /// </summary>
    [DataContract]
    public abstract class ProtocolDeviceIdentInfo
    {
        public Guid ProtocolId => GetProtocolId();
        public DeviceIdentValue<string> IdentManufacturerId => TransformManufacturerId();
        public DeviceIdentValue<string> IdentDeviceTypeId => TransformDeviceTypeId();
        public DeviceIdentValue<string> IdentSoftwareRevision => TransformSoftwareRevision();
        public DeviceIdentValue<string> IdentHardwareRevision => TransformHardwareRevision();
        public DeviceIdentValue<string> IdentProtocolIdentificationProfile => TransformProtocolIdentificationProfile();
        public FdtList<DeviceIdentValue<string>> ProtocolSpecificProperties => TransformProtocolSpecificProperties();

        protected abstract Guid GetProtocolId();
        protected abstract DeviceIdentValue<string> TransformManufacturerId();
        protected abstract DeviceIdentValue<string> TransformDeviceTypeId();
        protected abstract DeviceIdentValue<string> TransformSoftwareRevision();
        protected abstract DeviceIdentValue<string> TransformHardwareRevision();
        protected abstract DeviceIdentValue<string> TransformProtocolIdentificationProfile();
        protected abstract FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties();

        /// <summary>Copies a value under the given key; null stays null.</summary>
        protected DeviceIdentValue<string> TransformSingleValue(string id, DeviceIdentValue<string> value)
        {
            if (value == null)
                return null;
            return new DeviceIdentValue<string> { Id = id, Value = value.Value, RegularExpressions = value.RegularExpressions };
        }
    }
}
