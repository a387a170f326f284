// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Network
{
    /// <summary>
    /// Base of a protocol's scan result: the protocol fills the standard fields through the Transform and Get
    /// methods, which the frame reads through the public properties.
    /// </summary>
    [DataContract]
    public abstract class ProtocolDeviceScanInfo
    {
        public Guid ProtocolId => GetProtocolId();
        public PhysicalLayer PhysicalLayer => GetPhysicalLayer();
        public DeviceAddress DeviceAddress => GetAddress();
        public DeviceScanValue ScanManufacturerId => TransformManufacturerId();
        public DeviceScanValue ScanDeviceTypeId => TransformDeviceTypeId();
        public DeviceScanValue ScanSoftwareRevision => TransformSoftwareRevision();
        public DeviceScanValue ScanHardwareRevision => TransformHardwareRevision();
        public DeviceScanValue ScanSerialNumber => TransformSerialNumber();
        public DeviceScanValue ScanTag => TransformTag();
        public DeviceScanValue ScanProtocolIdentificationProfile => TransformProtocolIdentificationProfile();
        public FdtList<DeviceScanValue> ProtocolSpecificProperties => TransformProtocolSpecificProperties();

        protected abstract Guid GetProtocolId();
        protected abstract PhysicalLayer GetPhysicalLayer();
        protected abstract DeviceAddress GetAddress();
        protected abstract DeviceScanValue TransformManufacturerId();
        protected abstract DeviceScanValue TransformDeviceTypeId();
        protected abstract DeviceScanValue TransformSoftwareRevision();
        protected abstract DeviceScanValue TransformHardwareRevision();
        protected abstract DeviceScanValue TransformSerialNumber();
        protected abstract DeviceScanValue TransformTag();
        protected abstract DeviceScanValue TransformProtocolIdentificationProfile();
        protected abstract FdtList<DeviceScanValue> TransformProtocolSpecificProperties();
    }
}
