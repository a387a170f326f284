/*
 * Holds four identification values read from a device and hands them to the base
 * ProtocolDeviceIdentInfo through its Transform overrides. The constructor stores each value once,
 * and all four have private setters. Four overrides pass a label and the stored value to
 * TransformSingleValue. The profile and protocol-specific overrides return null, and the protocol
 * id comes from Dnp3Constants.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Dtm.Dnp3
{
    /// <summary>
    /// A DNP Device Ident Information as provided by a DNP DTM for performing online scans.
    /// </summary>
    [DataContract]
    public class Dnp3DeviceIdentInfo : ProtocolDeviceIdentInfo
    {
        #region Properties (5)

        [DataMember( IsRequired=true )]
        public DeviceIdentValue<String> ManufacturerId { get; private set; }
        [DataMember( IsRequired=true )]
        public DeviceIdentValue<String> DeviceTypeId { get; private set; }
        [DataMember( IsRequired=true )]
        public DeviceIdentValue<String> HardwareRevision { get; private set; }
        [DataMember( IsRequired=true )]
        public DeviceIdentValue<String> SoftwareRevision { get; private set; }
        /// <summary>
        /// Arguments are stored exactly as given; nothing here checks them for null.
        /// </summary>
        public Dnp3DeviceIdentInfo(DeviceIdentValue<String> manufacturerId,
            DeviceIdentValue<String> deviceTypeId,
            DeviceIdentValue<String> hardwareRevision,
            DeviceIdentValue<String> softwareRevision)
        {
            ManufacturerId = manufacturerId;
            DeviceTypeId = deviceTypeId;
            HardwareRevision = hardwareRevision;
            SoftwareRevision = softwareRevision;
        }

        #endregion Properties

        #region Protected Methods (7)

        protected override DeviceIdentValue<String> TransformManufacturerId()
        {
            // This literal matches Dnp3Constants.ManufacturerIdLabel, which the scan info uses;
            // keep the two in step so ident and scan output carry the same label.
            return TransformSingleValue<String>("Manufacturer ID", this.ManufacturerId);
        }

        protected override DeviceIdentValue<String> TransformDeviceTypeId()
        {
            // Matches Dnp3Constants.DeviceTypeLabel; the two revision labels below likewise match
            // their constants.
            return TransformSingleValue<String>("Device Type", this.DeviceTypeId);
        }

        protected override DeviceIdentValue<String> TransformSoftwareRevision()
        {
            return TransformSingleValue<String>("Software Revision", this.SoftwareRevision);
        }

        protected override DeviceIdentValue<String> TransformHardwareRevision()
        {
            return TransformSingleValue<String>("Hardware Revision", this.HardwareRevision);
        }

        protected override DeviceIdentValue<String> TransformProtocolIdentificationProfile()
        {
            // Returns null, so no identification profile value is supplied.
            return null;
        }

        protected override FdtList<DeviceIdentValue<String>> TransformProtocolSpecificProperties()
        {
            // Returns null instead of a list, unlike the scan info, which builds one.
            return null;
        }

        protected override Guid GetProtocolId()
        {
            // Uses the same id as the scan info, so both types report one protocol.
            return Dnp3Constants.ProtocolId;
        }

        #endregion Protected Methods

    }
}
