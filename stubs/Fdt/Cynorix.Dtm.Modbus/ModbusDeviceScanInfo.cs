// Stand-in for Cynorix.Dtm.Modbus.ModbusDeviceScanInfo, the FDT 2 Modbus annex's identification of a scanned Modbus device.
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt;
using Fdt.Modbus;

namespace Cynorix.Dtm.Modbus
{
    [DataContract]
    public class ModbusDeviceScanInfo : ProtocolDeviceScanInfo
    {
        /// <summary>A Modbus TCP device found by a scan; the values are set one by one.</summary>
        public ModbusDeviceScanInfo()
        {
            BusProtocolId = ModbusTCPInfo.ProtocolId;
        }

        public ModbusDeviceScanInfo(ModbusDeviceAddress deviceAddress, string vendorName, string productCode, string majorMinorRevision, string vendorUrl, string productName, string modelName, string userApplicationName)
        {
            DeviceAddress = deviceAddress;
            VendorName = vendorName;
            ProductCode = productCode;
            MajorMinorRevision = majorMinorRevision;
            VendorUrl = vendorUrl;
            ProductName = productName;
            ModelName = modelName;
            UserApplicationName = userApplicationName;
        }

        [DataMember]
        public ModbusDeviceAddress DeviceAddress { get; set; }

        /// <summary>Gets or sets the device's Modbus address (the same as <see cref="DeviceAddress"/>).</summary>
        public ModbusDeviceAddress Address
        {
            get { return DeviceAddress; }
            set { DeviceAddress = value; }
        }

        [DataMember]
        public string VendorName { get; set; }

        [DataMember]
        public string ProductCode { get; set; }

        [DataMember]
        public string MajorMinorRevision { get; set; }

        [DataMember]
        public string VendorUrl { get; set; }

        [DataMember]
        public string ProductName { get; set; }

        [DataMember]
        public string ModelName { get; set; }

        [DataMember]
        public string UserApplicationName { get; set; }

        [DataMember]
        public Guid BusProtocolId { get; set; }

        protected internal override DeviceScanValue TransformManufacturerId()
        {
            return new DeviceScanValue("VendorName", VendorName);
        }

        protected internal override DeviceScanValue TransformDeviceTypeId()
        {
            return new DeviceScanValue("ProductCode", ProductCode);
        }

        protected internal override DeviceScanValue TransformSoftwareRevision()
        {
            return new DeviceScanValue("MajorMinorRevision", MajorMinorRevision);
        }

        protected internal override DeviceScanValue TransformHardwareRevision()
        {
            return null;
        }

        protected internal override DeviceScanValue TransformProtocolIdentificationProfile()
        {
            return null;
        }

        protected internal override DeviceScanValue TransformSerialNumber()
        {
            return null;
        }

        protected internal override DeviceScanValue TransformTag()
        {
            return null;
        }

        protected internal override FdtList<DeviceScanValue> TransformProtocolSpecificProperties()
        {
            return new FdtList<DeviceScanValue>
            {
                new DeviceScanValue("VendorUrl", VendorUrl),
                new DeviceScanValue("ProductName", ProductName),
                new DeviceScanValue("ModelName", ModelName),
                new DeviceScanValue("UserApplicationName", UserApplicationName)
            };
        }

        protected internal override Guid GetProtocolId()
        {
            return BusProtocolId;
        }

        protected internal override PhysicalLayer GetPhysicalLayer()
        {
            return null;
        }

        protected internal override DeviceAddress GetAddress()
        {
            return DeviceAddress == null ? null : new DeviceAddress<ModbusDeviceAddress>(0, DeviceAddress);
        }
    }
}
