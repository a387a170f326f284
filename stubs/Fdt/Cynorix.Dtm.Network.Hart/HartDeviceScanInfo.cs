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

        protected internal override Guid GetProtocolId() => BusProtocolId;
        protected internal override PhysicalLayer GetPhysicalLayer() => ScannedPhysicalLayer;
        protected internal override DeviceAddress GetAddress() => new DeviceAddress<HartDeviceAddress>(0, Address);
        protected internal override DeviceScanValue TransformManufacturerId() => new DeviceScanValue("ManufacturerIdentificationCode", ManufacturerIdentificationCode.ToString());
        protected internal override DeviceScanValue TransformDeviceTypeId() => new DeviceScanValue("DeviceTypeCode", DeviceTypeCode.ToString());
        protected internal override DeviceScanValue TransformSoftwareRevision() => null;
        protected internal override DeviceScanValue TransformHardwareRevision() => null;
        protected internal override DeviceScanValue TransformSerialNumber() => Address?.LongAddress == null ? null : new DeviceScanValue("LongAddress", Address.LongAddress.ToString());
        protected internal override DeviceScanValue TransformTag() => new DeviceScanValue("Tag", Address?.Tag);
        protected internal override DeviceScanValue TransformProtocolIdentificationProfile() => null;
        protected internal override FdtList<DeviceScanValue> TransformProtocolSpecificProperties() => new FdtList<DeviceScanValue>();
    }
}
