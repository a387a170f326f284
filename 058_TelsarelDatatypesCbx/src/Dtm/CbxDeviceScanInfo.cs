using System;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Telsarel.Datatypes.Cbx.Network;

namespace Telsarel.Datatypes.Cbx.Dtm
{
    /// <summary>
    /// Represents CBX device scan information. This type is returned from the call to PerformCbxINFO via ScanForDevices.
    /// </summary>
    [DataContract]
    public class CbxDeviceScanInfo : ProtocolDeviceScanInfo
    {
        /// <summary>
        /// Gets or sets the device address.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CbxDeviceAddress Address { get; set; }

        /// <summary>
        /// Gets or sets the BusProtocol version.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BusProtocolVersion { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer ID.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ManufacturerId { get; set; }

        /// <summary>
        /// Gets or sets the type ID.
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
        /// Abstract factory method that is implemented in all derived types. Overrides must return a protocol id that
        /// is defined by a globally unique identifier (guid).
        /// </summary>
        /// <returns>A guid value representing the protocol</returns>
        protected override Guid GetProtocolId()
        {
            // This is the same protocol id as the ident info and connect request use, which keeps
            // scan results tied to this protocol.
            return CbxInfo.ProtocolId;
        }

        /// <summary>
        /// Returns the physical layer on which the device was scanned. 
        /// </summary>
        /// <returns>The physical layer on which the device was scanned.</returns>
        protected override PhysicalLayer GetPhysicalLayer()
        {
            // No physical layer is distinguished here, so each call returns a new default layer
            // with an empty GUID.
            return new PhysicalLayer(Guid.Empty, "Default Physical Layer");
        }

        /// <summary>
        /// Returns a device scan value that represents the manufacturer id of the device identified during scanning.
        /// </summary>
        /// <returns>The manufacturer id</returns>
        protected override DeviceScanValue TransformManufacturerId()
        {
            // Raw strings are wrapped with the same keys that CbxDeviceIdentInfo uses, so scan and
            // ident values line up field for field.
            return new DeviceScanValue(CbxInfo.IdManufacturer, ManufacturerId);
        }

        /// <summary>
        /// Returns a device scan value that represents the device type of the device identified during scanning.
        /// </summary>
        /// <returns>The device type id</returns>
        protected override DeviceScanValue TransformDeviceTypeId()
        {
            return new DeviceScanValue(CbxInfo.IdTypeID, DeviceTypeId);
        }

        /// <summary>
        /// Returns a device scan value that represents the software revision of the device identified during scanning.
        /// </summary>
        /// <returns>The software revision</returns>
        protected override DeviceScanValue TransformSoftwareRevision()
        {
            return new DeviceScanValue(CbxInfo.IdSoftwareRevision, SoftwareRevision);
        }

        /// <summary>
        /// Returns a device scan value that represents the hardware revision of the device identified during scanning.
        /// </summary>
        /// <returns>The hardware revision</returns>
        protected override DeviceScanValue TransformHardwareRevision()
        {
            return new DeviceScanValue(CbxInfo.IdHardwareRevision, HardwareRevision);
        }

        /// <summary>
        /// Returns the device address of the device identified during scanning.
        /// </summary>
        /// <returns>The device address</returns>
        protected override DeviceAddress GetAddress()
        {
            // The address is wrapped with index 0; Address may be null if it was never set.
            return new DeviceAddress<CbxDeviceAddress>(0, Address);
        }

        /// <summary>
        /// Returns null because CBX devices do not report a serial number.
        /// </summary>
        /// <returns>null</returns>
        protected override DeviceScanValue TransformSerialNumber()
        {
            // Null means no serial number is reported, which is different from an empty value.
            return null;
        }

        /// <summary>
        /// Returns null because CBX devices do not report a tag.
        /// </summary>
        /// <returns>null</returns>
        protected override DeviceScanValue TransformTag()
        {
            return null;
        }

        /// <summary>
        /// Returns null because CBX devices do not have an IdentificationProfile.
        /// </summary>
        /// <returns>null</returns>
        protected override DeviceScanValue TransformProtocolIdentificationProfile()
        {
            return null;
        }

        /// <summary>
        /// Returns a list of protocol-specific properties.
        /// </summary>
        /// <returns>A list containing the BusProtocol Version</returns>
        protected override FdtList<DeviceScanValue> TransformProtocolSpecificProperties()
        {
            FdtList<DeviceScanValue> list = new FdtList<DeviceScanValue>();

            // As with the ident info, the bus protocol version is the only protocol-specific
            // entry.
            list.Add(new DeviceScanValue(CbxInfo.IdBusProtocolVersion, BusProtocolVersion));

            return list;
        }
    }
}
