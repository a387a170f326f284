// Stand-in for the FDT 2 HART type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Fdt;
using Fdt.Hart;

namespace Cynorix.Dtm.Network.Hart
{
    /// <summary>A HART device found by a scan: its address, manufacturer and device type codes.</summary>
    [DataContract]
    public class HartDeviceScanInfo : ProtocolDeviceScanInfo
    {
        [DataMember] public Guid BusProtocolId { get; set; } = HartBasicInfo.ProtocolId;
        [DataMember] public HartDeviceAddress Address { get; set; }
        [DataMember] public byte ManufacturerIdentificationCode { get; set; }
        [DataMember] public byte DeviceTypeCode { get; set; }
        [DataMember] public PhysicalLayer ScannedPhysicalLayer { get; set; }

        protected override Guid GetProtocolId() => BusProtocolId;
        protected override PhysicalLayer GetPhysicalLayer() => ScannedPhysicalLayer;
        protected override DeviceAddress GetAddress() => new DeviceAddress<HartDeviceAddress>(0, Address);
        protected override DeviceScanValue TransformManufacturerId() => new DeviceScanValue("ManufacturerIdentificationCode", ManufacturerIdentificationCode.ToString());
        protected override DeviceScanValue TransformDeviceTypeId() => new DeviceScanValue("DeviceTypeCode", DeviceTypeCode.ToString());
        protected override DeviceScanValue TransformSoftwareRevision() => null;
        protected override DeviceScanValue TransformHardwareRevision() => null;
        protected override DeviceScanValue TransformSerialNumber() => Address?.LongAddress == null ? null : new DeviceScanValue("LongAddress", Address.LongAddress.ToString());
        protected override DeviceScanValue TransformTag() => new DeviceScanValue("Tag", Address?.Tag);
        protected override DeviceScanValue TransformProtocolIdentificationProfile() => null;
        protected override FdtList<DeviceScanValue> TransformProtocolSpecificProperties() => new FdtList<DeviceScanValue>();
    }
}
