// Stands in for the FDT 2 standard's Cynorix.Dtm.DeviceScanInfo: a scan result as the frame reads
// it, whatever the protocol; each value comes from the protocol's own scan info.
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    public abstract class DeviceScanInfo
    {
        protected abstract ProtocolDeviceScanInfo GetProtocolDeviceScanInfo();

        public DeviceScanValue ManufacturerId => GetProtocolDeviceScanInfo().TransformManufacturerId();

        public DeviceScanValue DeviceTypeId => GetProtocolDeviceScanInfo().TransformDeviceTypeId();

        public DeviceScanValue SoftwareRevision => GetProtocolDeviceScanInfo().TransformSoftwareRevision();

        public DeviceScanValue HardwareRevision => GetProtocolDeviceScanInfo().TransformHardwareRevision();

        public DeviceScanValue ProtocolIdentificationProfile => GetProtocolDeviceScanInfo().TransformProtocolIdentificationProfile();

        public DeviceScanValue SerialNumber => GetProtocolDeviceScanInfo().TransformSerialNumber();

        public DeviceScanValue Tag => GetProtocolDeviceScanInfo().TransformTag();

        public FdtList<DeviceScanValue> ProtocolSpecificProperties => GetProtocolDeviceScanInfo().TransformProtocolSpecificProperties();

        public Guid ProtocolId => GetProtocolDeviceScanInfo().GetProtocolId();

        public PhysicalLayer PhysicalLayer => GetProtocolDeviceScanInfo().GetPhysicalLayer();

        public DeviceAddress Address => GetProtocolDeviceScanInfo().GetAddress();

        public ProtocolDeviceScanInfo ProtocolScanInfo => GetProtocolDeviceScanInfo();
    }
}
