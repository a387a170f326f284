// Stand-in for Cynorix.Dtm.ProtocolDeviceScanInfo, the FDT 2 base of a protocol's scan result; its public values come from the protocol's Transform methods (only what the parts call).
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class ProtocolDeviceScanInfo
    {
        public Guid ProtocolId => GetProtocolId();

        public PhysicalLayer PhysicalLayer => GetPhysicalLayer();

        public DeviceAddress Address => GetAddress();

        public DeviceScanValue ManufacturerId => TransformManufacturerId();

        public DeviceScanValue DeviceTypeId => TransformDeviceTypeId();

        public DeviceScanValue SoftwareRevision => TransformSoftwareRevision();

        public DeviceScanValue HardwareRevision => TransformHardwareRevision();

        public DeviceScanValue SerialNumber => TransformSerialNumber();

        public DeviceScanValue Tag => TransformTag();

        public DeviceScanValue ProtocolIdentificationProfile => TransformProtocolIdentificationProfile();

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
