// Stand-in for the FDT 2 Modbus annex's Cynorix.Dtm.Modbus.ModbusDeviceIdentInfo: the identity (MEI device identification objects) a Modbus device type declares.
using System;
using System.Runtime.Serialization;
using Fdt;
using Fdt.Modbus;

namespace Cynorix.Dtm.Modbus
{
    /// <summary>
    /// Modbus identification of a device type: the Read Device Identification objects (vendor, product code,
    /// revision, URL, product, model, user application name) a scanned device must show.
    /// </summary>
    [DataContract]
    public class ModbusDeviceIdentInfo : ProtocolDeviceIdentInfo
    {
        public ModbusDeviceIdentInfo()
        {
        }

        public ModbusDeviceIdentInfo(DeviceIdentValue<Guid?> protocolId, DeviceIdentValue<string> vendorName, DeviceIdentValue<string> productCode,
            DeviceIdentValue<string> majorMinorRevision, DeviceIdentValue<string> vendorUrl, DeviceIdentValue<string> productName,
            DeviceIdentValue<string> modelName, DeviceIdentValue<string> userApplicationName)
        {
            BusProtocol = protocolId;
            ManufacturerId = vendorName;
            DeviceTypeCode = productCode;
            SoftwareRevision = majorMinorRevision;
            VendorUrl = vendorUrl;
            ProductName = productName;
            ModelName = modelName;
            UserApplicationName = userApplicationName;
        }

        [DataMember] public DeviceIdentValue<string> ManufacturerId { get; set; }
        [DataMember] public DeviceIdentValue<string> SoftwareRevision { get; set; }
        [DataMember] public DeviceIdentValue<Guid?> BusProtocol { get; set; }
        [DataMember] public DeviceIdentValue<string> DeviceTypeCode { get; set; }
        [DataMember] public DeviceIdentValue<string> ProductName { get; set; }
        [DataMember] public DeviceIdentValue<string> ModelName { get; set; }
        [DataMember] public DeviceIdentValue<string> VendorUrl { get; set; }
        [DataMember] public DeviceIdentValue<string> UserApplicationName { get; set; }

        /// <summary>The same values under the Modbus object names.</summary>
        public DeviceIdentValue<Guid?> Protocol { get => BusProtocol; set => BusProtocol = value; }
        public DeviceIdentValue<string> VendorName { get => ManufacturerId; set => ManufacturerId = value; }
        public DeviceIdentValue<string> ProductCode { get => DeviceTypeCode; set => DeviceTypeCode = value; }
        public DeviceIdentValue<string> MajorMinorRevision { get => SoftwareRevision; set => SoftwareRevision = value; }

        protected override Guid GetProtocolId() => BusProtocol?.Value ?? ModbusTCPInfo.ProtocolId;
        protected override DeviceIdentValue<string> TransformManufacturerId() => TransformSingleValue("VendorName", ManufacturerId);
        protected override DeviceIdentValue<string> TransformDeviceTypeId() => TransformSingleValue("ProductCode", DeviceTypeCode);
        protected override DeviceIdentValue<string> TransformSoftwareRevision() => TransformSingleValue("MajorMinorRevision", SoftwareRevision);
        protected override DeviceIdentValue<string> TransformHardwareRevision() => null;
        protected override DeviceIdentValue<string> TransformProtocolIdentificationProfile() => null;

        protected override FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties()
        {
            var properties = new FdtList<DeviceIdentValue<string>>();
            foreach (var (id, value) in new[] { ("ProductName", ProductName), ("ModelName", ModelName), ("VendorUrl", VendorUrl), ("UserApplicationName", UserApplicationName) })
                if (value != null)
                    properties.Add(TransformSingleValue(id, value));
            return properties;
        }
    }
}
