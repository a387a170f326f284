// Stands in for the FDT 2 standard's Cynorix.Dtm.ProtocolDeviceIdentInfo: the base of a protocol's
// device identity; the protocol gives its values as labelled identity values.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class ProtocolDeviceIdentInfo
    {
        protected abstract DeviceIdentValue<string> TransformManufacturerId();

        protected abstract DeviceIdentValue<string> TransformDeviceTypeId();

        protected abstract DeviceIdentValue<string> TransformSoftwareRevision();

        protected abstract DeviceIdentValue<string> TransformHardwareRevision();

        protected abstract DeviceIdentValue<string> TransformProtocolIdentificationProfile();

        protected abstract FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties();

        protected abstract Guid GetProtocolId();

        /// <summary>
        /// The value under the given label; a value the protocol does not give stays null.
        /// </summary>
        protected DeviceIdentValue<T> TransformSingleValue<T>(string label, DeviceIdentValue<T> value)
        {
            if (value == null)
            {
                return null;
            }

            return new DeviceIdentValue<T>(label, value.Value);
        }
        public Guid ProtocolId => GetProtocolId();

        public DeviceIdentValue<string> ManufacturerId => TransformManufacturerId();

        public DeviceIdentValue<string> DeviceTypeId => TransformDeviceTypeId();

        public DeviceIdentValue<string> SoftwareRevision => TransformSoftwareRevision();

        public DeviceIdentValue<string> HardwareRevision => TransformHardwareRevision();

        public DeviceIdentValue<string> ProtocolIdentificationProfile => TransformProtocolIdentificationProfile();

        public FdtList<DeviceIdentValue<string>> ProtocolSpecificProperties => TransformProtocolSpecificProperties();

        /// <summary>Gives the value under the given semantic id (null stays null).</summary>
        protected static DeviceIdentValue<string> TransformSingleValue(string semanticId, DeviceIdentValue<string> value)
        {
            return value == null ? null : new DeviceIdentValue<string>(semanticId, value.Value);
        }
        public DeviceIdentValue<string> IdentManufacturerId => TransformManufacturerId();

        public DeviceIdentValue<string> IdentDeviceTypeId => TransformDeviceTypeId();

        public DeviceIdentValue<string> IdentSoftwareRevision => TransformSoftwareRevision();

        public DeviceIdentValue<string> IdentHardwareRevision => TransformHardwareRevision();

        public DeviceIdentValue<string> IdentProtocolIdentificationProfile => TransformProtocolIdentificationProfile();
    }
}
