// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt;
using Fdt.Modbus;

namespace Cynorix.Dtm.Modbus
{
    /// <summary>A Modbus TCP device found by a scan: its address and the identification objects it answered with.</summary>
    [DataContract]
    public class ModbusDeviceScanInfo : ProtocolDeviceScanInfo
    {
        [DataMember] public ModbusDeviceTcpAddress Address { get; set; }
        [DataMember] public Guid BusProtocolId { get; set; } = ModbusTCPInfo.ProtocolId;
        [DataMember] public string VendorName { get; set; } = string.Empty;
        [DataMember] public string ProductCode { get; set; } = string.Empty;
        [DataMember] public string MajorMinorRevision { get; set; } = string.Empty;
        [DataMember] public string VendorUrl { get; set; } = string.Empty;
        [DataMember] public string ProductName { get; set; } = string.Empty;
        [DataMember] public string ModelName { get; set; } = string.Empty;
        [DataMember] public string UserApplicationName { get; set; } = string.Empty;

        protected override Guid GetProtocolId() => BusProtocolId;
        protected override PhysicalLayer GetPhysicalLayer() => new PhysicalLayer(Guid.Empty, "Ethernet");
        protected override DeviceAddress GetAddress() => new DeviceAddress<ModbusDeviceTcpAddress>(0, Address);
        protected override DeviceScanValue TransformManufacturerId() => new DeviceScanValue("VendorName", VendorName);
        protected override DeviceScanValue TransformDeviceTypeId() => new DeviceScanValue("ProductCode", ProductCode);
        protected override DeviceScanValue TransformSoftwareRevision() => new DeviceScanValue("MajorMinorRevision", MajorMinorRevision);
        protected override DeviceScanValue TransformHardwareRevision() => null;
        protected override DeviceScanValue TransformSerialNumber() => null;
        protected override DeviceScanValue TransformTag() => new DeviceScanValue("UserApplicationName", UserApplicationName);
        protected override DeviceScanValue TransformProtocolIdentificationProfile() => null;

        protected override FdtList<DeviceScanValue> TransformProtocolSpecificProperties() =>
            new FdtList<DeviceScanValue>(new DeviceScanValue("ProductName", ProductName), new DeviceScanValue("ModelName", ModelName), new DeviceScanValue("VendorUrl", VendorUrl));
    }
}
