/*
 * Holds a device address and eight text values found in a scan, and turns them into labelled
 * DeviceScanValue entries for the base ProtocolDeviceScanInfo. The constructor sets all nine
 * properties, and only DeviceAddress has a public setter. Manufacturer, device type, both
 * revisions and serial number each map to one value labelled from Dnp3Constants. Location, id code
 * and name are collected into a new protocol-specific list. Tag, profile and physical layer come
 * back as null, and the address is wrapped in a generic DeviceAddress.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Communication.Dnp3;
using Cynorix.Datatypes;
using Cynorix.Dnp3;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Dnp3;

namespace Cynorix.Dtm.Dnp3
{
    /// <summary>
    /// A DNP Device Scan Information as provided by a DNP DTM for performing online scans.
    /// </summary>
    [DataContract]
    public class Dnp3DeviceScanInfo : ProtocolDeviceScanInfo
    {
        #region Properties (10)

        /// <summary>
        /// The only property with a public setter, so it can be replaced after construction;
        /// GetAddress reads whatever it holds at call time.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dnp3DeviceAddress DeviceAddress { get; set; }
        [DataMember(IsRequired = true)]
        public String ManufacturerId { get; private set; }
        [DataMember(IsRequired = true)]
        public String DeviceTypeId { get; private set; }
        [DataMember(IsRequired = true)]
        public String HardwareRevision { get; private set; }
        [DataMember(IsRequired = true)]
        public String SoftwareRevision { get; private set; }
        [DataMember(IsRequired = true)]
        public String SerialNumber { get; private set; }
        [DataMember(IsRequired = true)]
        public String LocationName { get; private set; }
        [DataMember(IsRequired = true)]
        public String IdCodeNumber { get; private set; }
        [DataMember(IsRequired = true)]
        public String DeviceName { get; private set; }
        /// <summary>
        /// Values are stored unchanged, and a null string reaches the DeviceScanValue built from
        /// it.
        /// </summary>
        public Dnp3DeviceScanInfo(
            Dnp3DeviceAddress deviceAddress,
            String manufacturerId,
            String deviceTypeId,
            String hardwareRevision,
            String softwareRevision,
            String serialNumber,
            String locationName,
            String idCodeNumber,
            String deviceName)
        {
            DeviceAddress = deviceAddress;
            ManufacturerId = manufacturerId;
            DeviceTypeId = deviceTypeId;
            HardwareRevision = hardwareRevision;
            SoftwareRevision = softwareRevision;
            SerialNumber = serialNumber;
            LocationName = locationName;
            IdCodeNumber = idCodeNumber;
            DeviceName = deviceName;
        }

        #endregion Properties

        #region Protected Methods (9)

        protected override DeviceScanValue TransformManufacturerId()
        {
            // Each of these Transform methods creates a new DeviceScanValue on every call, pairing
            // a constant label with the stored string.
            return new DeviceScanValue(Dnp3Constants.ManufacturerIdLabel, this.ManufacturerId);
        }

        protected override DeviceScanValue TransformDeviceTypeId()
        {
            return new DeviceScanValue(Dnp3Constants.DeviceTypeLabel, this.DeviceTypeId);
        }

        protected override DeviceScanValue TransformSoftwareRevision()
        {
            return new DeviceScanValue(Dnp3Constants.SoftwareRevisionLabel, this.SoftwareRevision);
        }

        protected override DeviceScanValue TransformHardwareRevision()
        {
            return new DeviceScanValue(Dnp3Constants.HardwareRevisionLabel, this.HardwareRevision);
        }

        protected override DeviceScanValue TransformProtocolIdentificationProfile()
        {
            // Returns null, so no identification profile is reported.
            return null;
        }

        protected override DeviceScanValue TransformSerialNumber()
        {
            return new DeviceScanValue(Dnp3Constants.SerialNumberLabel, this.SerialNumber);
        }

        protected override DeviceScanValue TransformTag()
        {
            // Returns null, so no tag is reported.
            return null;
        }

        protected override FdtList<DeviceScanValue> TransformProtocolSpecificProperties()
        {
            // A new list is built on each call, so no two calls share one list.
            FdtList<DeviceScanValue> list = new FdtList<DeviceScanValue>();
            // The order is location, then id code, then name, and consumers see the entries in
            // that order.
            list.Add(new DeviceScanValue(Dnp3Constants.LocationNameLabel, this.LocationName));
            list.Add(new DeviceScanValue(Dnp3Constants.IdCodeNumberLabel, this.IdCodeNumber));
            list.Add(new DeviceScanValue(Dnp3Constants.DeviceNameLabel, this.DeviceName));
            return list;
        }

        protected override Guid GetProtocolId()
        {
            return Dnp3Constants.ProtocolId;

        }

        protected override Cynorix.Dtm.Network.PhysicalLayer GetPhysicalLayer()
        {
            // Returns null, so no physical layer is reported.
            return null;

        }

        protected override Cynorix.Dtm.Network.DeviceAddress GetAddress()
        {
            // Wraps the current DeviceAddress with 0 as the first argument; a null DeviceAddress
            // is passed on unchanged.
            return new DeviceAddress<Dnp3DeviceAddress>(0, this.DeviceAddress);
        }

        #endregion Protected Methods
    }
}
