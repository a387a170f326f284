// Stand-in for the FDT 2 Modbus annex's Cynorix.Dtm.Modbus.ModbusDeviceIdentInfo: the identity (MEI device identification objects) a Modbus device type declares.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Modbus
{
    [DataContract]
    public class ModbusDeviceIdentInfo : ProtocolDeviceIdentInfo
    {
        public ModbusDeviceIdentInfo(DeviceIdentValue<Guid?> protocolId, DeviceIdentValue<string> vendorName, DeviceIdentValue<string> productCode,
            DeviceIdentValue<string> majorMinorRevision, DeviceIdentValue<string> vendorUrl, DeviceIdentValue<string> productName,
            DeviceIdentValue<string> modelName, DeviceIdentValue<string> userApplicationName)
        {
            Protocol = protocolId;
            VendorName = vendorName;
            ProductCode = productCode;
            MajorMinorRevision = majorMinorRevision;
            VendorUrl = vendorUrl;
            ProductName = productName;
            ModelName = modelName;
            UserApplicationName = userApplicationName;
        }

        [DataMember] public DeviceIdentValue<Guid?> Protocol { get; set; }
        [DataMember] public DeviceIdentValue<string> VendorName { get; set; }
        [DataMember] public DeviceIdentValue<string> ProductCode { get; set; }
        [DataMember] public DeviceIdentValue<string> MajorMinorRevision { get; set; }
        [DataMember] public DeviceIdentValue<string> VendorUrl { get; set; }
        [DataMember] public DeviceIdentValue<string> ProductName { get; set; }
        [DataMember] public DeviceIdentValue<string> ModelName { get; set; }
        [DataMember] public DeviceIdentValue<string> UserApplicationName { get; set; }

        protected override DeviceIdentValue<string> TransformManufacturerId() => TransformSingleValue("VendorName", VendorName);
        protected override DeviceIdentValue<string> TransformDeviceTypeId() => TransformSingleValue("ProductCode", ProductCode);
        protected override DeviceIdentValue<string> TransformSoftwareRevision() => TransformSingleValue("MajorMinorRevision", MajorMinorRevision);
        protected override DeviceIdentValue<string> TransformHardwareRevision() => null;
        protected override DeviceIdentValue<string> TransformProtocolIdentificationProfile() => null;
        protected override FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties() =>
            new FdtList<DeviceIdentValue<string>>(TransformSingleValue("VendorUrl", VendorUrl), TransformSingleValue("ProductName", ProductName),
                TransformSingleValue("ModelName", ModelName), TransformSingleValue("UserApplicationName", UserApplicationName));
        protected override Guid GetProtocolId() => Protocol?.Value ?? Fdt.Modbus.ModbusTCPInfo.ProtocolId;
    }
}
