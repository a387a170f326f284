// Stands in for the FDT 2 standard's Cynorix.Dtm.ProtocolDeviceScanInfo: the base of a protocol's
// scan result; the protocol gives its values as labelled scan values, read through DeviceScanInfo.
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class ProtocolDeviceScanInfo
    {
        protected internal abstract DeviceScanValue TransformManufacturerId();

        protected internal abstract DeviceScanValue TransformDeviceTypeId();

        protected internal abstract DeviceScanValue TransformSoftwareRevision();

        protected internal abstract DeviceScanValue TransformHardwareRevision();

        protected internal abstract DeviceScanValue TransformProtocolIdentificationProfile();

        protected internal abstract DeviceScanValue TransformSerialNumber();

        protected internal abstract DeviceScanValue TransformTag();

        protected internal abstract FdtList<DeviceScanValue> TransformProtocolSpecificProperties();

        protected internal abstract Guid GetProtocolId();

        protected internal abstract PhysicalLayer GetPhysicalLayer();

        protected internal abstract DeviceAddress GetAddress();
        public Guid ProtocolId => GetProtocolId();

        public PhysicalLayer PhysicalLayer => GetPhysicalLayer();

        public DeviceAddress Address => GetAddress();

        public DeviceAddress DeviceAddress => GetAddress();

        public DeviceScanValue ManufacturerId => TransformManufacturerId();

        public DeviceScanValue DeviceTypeId => TransformDeviceTypeId();

        public DeviceScanValue SoftwareRevision => TransformSoftwareRevision();

        public DeviceScanValue HardwareRevision => TransformHardwareRevision();

        public DeviceScanValue SerialNumber => TransformSerialNumber();

        public DeviceScanValue Tag => TransformTag();

        public DeviceScanValue ProtocolIdentificationProfile => TransformProtocolIdentificationProfile();

        public FdtList<DeviceScanValue> ProtocolSpecificProperties => TransformProtocolSpecificProperties();
    }
}
