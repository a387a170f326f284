using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using System;
using System.Runtime.Serialization;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.Datatypes.URSystemBus.Dtm
{
    /// <summary>
    /// Provides UR SystemBus device scan information (XmlSerializable).
    /// </summary>
    [DataContract]
    public class SystemBusDeviceScanInfo : ProtocolDeviceScanInfo
    {
        /// <summary>
        /// Gets or sets the device address.
        /// </summary>
        [DataMember(IsRequired = true)]
        public SystemBusDeviceAddress Address { get; set; }

        /// <summary>
        /// Gets or sets the bus protocol version.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BusProtocolVersion { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ManufacturerId { get; set; }

        /// <summary>
        /// Gets or sets the device type id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the software revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SoftwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the hardware revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string HardwareRevision { get; set; }

        /// <summary>
        /// Gets the address of the found device.
        /// </summary>
        /// <returns>The device address.</returns>
        protected override DeviceAddress GetAddress()
        {
            // The address sits at index 0, the only entry of this scan result.
            return new DeviceAddress<SystemBusDeviceAddress>(0, Address);
        }

        /// <summary>
        /// Gets the physical layer on which the device was found.
        /// </summary>
        /// <returns>The physical layer.</returns>
        protected override PhysicalLayer GetPhysicalLayer()
        {
            // All devices are reported on one physical layer with an empty id.
            return new PhysicalLayer(Guid.Empty, "Default Physical Layer");
        }

        /// <summary>
        /// Gets the protocol id.
        /// </summary>
        /// <returns>The protocol id.</returns>
        protected override Guid GetProtocolId()
        {
            return SystemBusInfo.ProtocolId;
        }

        /// <summary>
        /// Transforms the device type id (see <see cref="DeviceTypeId"/>).
        /// </summary>
        /// <returns>The transformed device type id or null.</returns>
        protected override DeviceScanValue TransformDeviceTypeId()
        {
            // Wraps the raw string with its key; a null DeviceTypeId is passed on as it stands.
            return new DeviceScanValue(SystemBusInfo.IdTypeID, DeviceTypeId);
        }

        /// <summary>
        /// Transforms the hardware revision (see <see cref="HardwareRevision"/>).
        /// </summary>
        /// <returns>The transformed hardware revision or null.</returns>
        protected override DeviceScanValue TransformHardwareRevision()
        {
            return new DeviceScanValue(SystemBusInfo.IdHardwareRevision, HardwareRevision);
        }

        /// <summary>
        /// Transforms the manufacturer id (see <see cref="ManufacturerId"/>).
        /// </summary>
        /// <returns>The transformed manufacturer id or null.</returns>
        protected override DeviceScanValue TransformManufacturerId()
        {
            return new DeviceScanValue(SystemBusInfo.IdManufacturer, ManufacturerId);
        }

        /// <summary>
        /// Transforms <see cref="ProtocolIdentificationProfile"/>.
        /// </summary>
        /// <returns>The transformed profile or null.</returns>
        protected override DeviceScanValue TransformProtocolIdentificationProfile()
        {
            // Always null: scanning finds no identification profile for this protocol.
            return null;
        }

        /// <summary>
        /// Transforms the protocol specific properties (no equivalents as of now, see <see cref="BusProtocolVersion"/>).
        /// </summary>
        /// <returns>All transformed protocol specific properties</returns>
        protected override FdtList<DeviceScanValue> TransformProtocolSpecificProperties()
        {
            // The single entry carries the bus protocol version under the same key the ident info
            // uses.
            return new FdtList<DeviceScanValue>
                {
                    new DeviceScanValue(SystemBusInfo.IdBusProtocolVersion, BusProtocolVersion),
                };
        }

        /// <summary>
        /// Transforms the serial number.
        /// </summary>
        /// <returns>The transformed serial number or null.</returns>
        protected override DeviceScanValue TransformSerialNumber()
        {
            // Always null: the scan gives no serial number.
            return null;
        }

        /// <summary>
        /// Transforms the software revision (see <see cref="SoftwareRevision"/>).
        /// </summary>
        /// <returns>The transformed software revision or null.</returns>
        protected override DeviceScanValue TransformSoftwareRevision()
        {
            return new DeviceScanValue(SystemBusInfo.IdSoftwareRevision, SoftwareRevision);
        }

        /// <summary>
        /// Transforms ScanInfo.Tag (see <see cref="ScanInfo.Tag"/>).
        /// </summary>
        /// <returns>The transformed tag or null.</returns>
        protected override DeviceScanValue TransformTag()
        {
            // Always null: the scan gives no tag.
            return null;
        }
    }
}
