using System;
using Fdt;
using Cynorix.Dtm;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus.Dtm
{
    /// <summary>
    /// Device identification information for a UR System Bus device.
    /// </summary>
    public class SystemBusDeviceIdentInfo : ProtocolDeviceIdentInfo
    {
        /// <summary>
        /// Gets or sets the bus protocol version.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> BusProtocolVersion { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> ManufacturerId { get; set; }

        /// <summary>
        /// Gets or sets the device type id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the software revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> SoftwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the hardware revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> HardwareRevision { get; set; }

        /// <summary> 
        /// Gets the protocol identifier. 
        /// </summary> 
        /// <returns>The protocol identifier.</returns> 
        protected override Guid GetProtocolId()
        {
            // Shares the protocol id with the connect request and scan info so ident data matches
            // that protocol.
            return SystemBusInfo.ProtocolId;
        }

        /// <summary>
        /// Transforms the device type id (see <see cref="DeviceTypeId"/>).
        /// </summary>
        /// <returns>The transformed device type id or null.</returns>
        protected override DeviceIdentValue<string> TransformDeviceTypeId()
        {
            // Each transform pairs a value with the key string from SystemBusInfo; those keys must
            // match the ones the scan info uses so scan and ident results can be compared.
            return TransformSingleValue(SystemBusInfo.IdTypeID, DeviceTypeId);
        }

        /// <summary>
        /// Transforms the hardware revision (see <see cref="HardwareRevision"/>).
        /// </summary>
        /// <returns>The transformed hardware revision or null.</returns>
        protected override DeviceIdentValue<string> TransformHardwareRevision()
        {
            return TransformSingleValue(SystemBusInfo.IdHardwareRevision, HardwareRevision);
        }

        /// <summary>
        /// Transforms the manufacturer id (see <see cref="ManufacturerId"/>).
        /// </summary>
        /// <returns>The transformed manufacturer id or null.</returns>
        protected override DeviceIdentValue<string> TransformManufacturerId()
        {
            return TransformSingleValue(SystemBusInfo.IdManufacturer, ManufacturerId);
        }

        /// <summary>
        /// Transforms <see cref="ProtocolIdentificationProfile"/>.
        /// </summary>
        /// <returns>The transformed profile or null.</returns>
        protected override DeviceIdentValue<string> TransformProtocolIdentificationProfile()
        {
            // Always null: this protocol gives no identification profile.
            return null;
        }

        /// <summary>
        /// Transforms the protocol specific properties (no equivalents as of now, see <see cref="BusProtocolVersion"/>).
        /// </summary>
        /// <returns>All transformed protocol specific properties</returns>
        protected override FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties()
        {
            // Holds exactly one entry, the bus protocol version, so a new protocol-specific value
            // needs a new entry here.
            return new FdtList<DeviceIdentValue<string>>
                {
                    TransformSingleValue(SystemBusInfo.IdBusProtocolVersion, BusProtocolVersion),
                };
        }

        /// <summary>
        /// Transforms the software revision (see <see cref="SoftwareRevision"/>).
        /// </summary>
        /// <returns>The transformed software revision or null.</returns>
        protected override DeviceIdentValue<string> TransformSoftwareRevision()
        {
            return TransformSingleValue(SystemBusInfo.IdSoftwareRevision, SoftwareRevision);
        }
    }
}
