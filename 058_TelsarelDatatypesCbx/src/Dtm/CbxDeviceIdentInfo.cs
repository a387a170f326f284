using System;
using System.Runtime.Serialization;
using Fdt;
using Cynorix.Dtm;

namespace Telsarel.Datatypes.Cbx.Dtm
{
    /// <summary>
    /// Represents CBX device identification information that is passed to a DTM.
    /// </summary>
    public class CbxDeviceIdentInfo : ProtocolDeviceIdentInfo
    {
        #region Constructors

        /// <summary>
        /// Constructor required by serialization
        /// </summary>
        public CbxDeviceIdentInfo()
        {
        }

        /// <summary>
        /// Constructs a new CBX device identification info object.
        /// </summary>
        public CbxDeviceIdentInfo(DeviceIdentValue<string> busProtocolVersion, DeviceIdentValue<string> manufacturerId,
                                  DeviceIdentValue<string> deviceTypeId, DeviceIdentValue<string> softwareRevision,
                                  DeviceIdentValue<string> hardwareRevision)
        {
            // Values are stored as given; nothing here checks for null even though each property
            // is marked required for serialization.
            BusProtocolVersion = busProtocolVersion;
            ManufacturerId = manufacturerId;
            DeviceTypeId = deviceTypeId;
            SoftwareRevision = softwareRevision;
            HardwareRevision = hardwareRevision;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the BusProtocol version to which the device being identified implements. This is a required field.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> BusProtocolVersion { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer ID of the device being identified. This is a required field.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> ManufacturerId { get; set; }

        /// <summary>
        /// Gets or sets the device type identifier of the device being identified.  This is a required field.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the main application firmware version of the device being identified. This is a required field.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> SoftwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the hardware version of the device being identified. This is a required field.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> HardwareRevision { get; set; }

        #endregion

        #region ProtocolDeviceIdentInfo members

        /// <summary>
        /// Returns the CBX protocol identifier
        /// </summary>
        /// <returns>The CBX protocol identifier</returns>
        protected override Guid GetProtocolId()
        {
            // This must match the id that the scan info and connect request return, or the ident
            // info will not be matched to this protocol.
            return CbxInfo.ProtocolId;
        }

        /// <summary>
        /// Returns the Manufacturer id as a device ident value.
        /// </summary>
        /// <returns>The manufacturer id.</returns>
        protected override DeviceIdentValue<string> TransformManufacturerId()
        {
            // Each transform pairs the stored value with its CbxInfo key, so changing a key
            // changes how the value is matched for every device.
            return TransformSingleValue(CbxInfo.IdManufacturer, ManufacturerId);
        }

        /// <summary>
        /// Returns the Device type id as a device ident value.
        /// </summary>
        /// <returns>The device type id.</returns>
        protected override DeviceIdentValue<string> TransformDeviceTypeId()
        {
            return TransformSingleValue(CbxInfo.IdTypeID, DeviceTypeId);
        }

        /// <summary>
        /// Returns the software revision as a device ident value.
        /// </summary>
        /// <returns>The software revision.</returns>
        protected override DeviceIdentValue<string> TransformSoftwareRevision()
        {
            return TransformSingleValue(CbxInfo.IdSoftwareRevision, SoftwareRevision);
        }

        /// <summary>
        /// Returns the hardware revision as a device ident value.
        /// </summary>
        /// <returns>The hardware revision.</returns>
        protected override DeviceIdentValue<string> TransformHardwareRevision()
        {
            return TransformSingleValue(CbxInfo.IdHardwareRevision, HardwareRevision);
        }

        /// <summary>
        /// Returns null because CBX devices do not have an IdentificationProfile.
        /// </summary>
        /// <returns>null</returns>
        protected override DeviceIdentValue<string> TransformProtocolIdentificationProfile()
        {
            // Null is returned deliberately, since this protocol has no identification profile to
            // report.
            return null;
        }

        /// <summary>
        /// Returns a list of protocol-specific properties.
        /// </summary>
        /// <returns>A list containing the BusProtocol Version</returns>
        protected override FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties()
        {
            // A new list is built on each call, so callers can change it without touching this
            // object.
            FdtList<DeviceIdentValue<string>> list = new FdtList<DeviceIdentValue<string>>();

            // The bus protocol version has no standard slot of its own, so it travels as the only
            // protocol-specific property.
            list.Add(TransformSingleValue(CbxInfo.IdBusProtocolVersion, BusProtocolVersion));

            return list;
        }

        #endregion
    }
}
