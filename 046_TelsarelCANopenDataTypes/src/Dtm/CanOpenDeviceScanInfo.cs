using Fdt;
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.Dtm
{
    /// <summary>
    /// This is the version for the device identification ID: "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenDeviceScanInfo : ProtocolDeviceScanInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDeviceScanInfo"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between Dtm and FDT Frame).
        /// To get more Details refer to <see href="http://msdn.microsoft.com/en-us/library/system.runtime.serialization.iformatter.aspx">ISave Class</see>
        /// </summary>
        public CanOpenDeviceScanInfo()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDeviceScanInfo"/> class.
        /// </summary>
        /// <param name="canOpenAddress">The canOpenDeviceAddress of the device</param>
        /// <param name="deviceName">The deviceName of the device</param>
        /// <param name="hardwareRevision">The hardwareRevision of the device</param>
        /// <param name="softwareRevision">The softwareRevision of the device</param>
        public CanOpenDeviceScanInfo(CanOpenDeviceAddress canOpenAddress, string deviceName, string hardwareRevision, string softwareRevision)
            : base()
        {
            // The strings are stored unchecked. A null value ends up inside the DeviceScanValue
            // built by the matching Transform method.
            DeviceName = deviceName;
            HardwareRevision = hardwareRevision;
            SoftwareRevision = softwareRevision;
            CanOpenAddress = canOpenAddress;
        }

        /// <summary>
        /// Gets or sets the Address. The Address of a device.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CanOpenDeviceAddress CanOpenAddress { get; set; }

        /// <summary>
        /// Gets or sets the HardwareRevision. Identifies hardware revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string HardwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareRevision. Identifies software revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SoftwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the DeviceName. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DeviceName { get; set; }

        /// <inheritdoc />
        protected override Guid GetProtocolId()
        {
            // Must match CanOpenDeviceIdentInfo.GetProtocolId so that scanned devices pair with
            // their ident info.
            return CanOpenInfo.ProtocolGuid;
        }

        /// <inheritdoc />
        protected override PhysicalLayer GetPhysicalLayer()
        {
            // Guid.Empty marks a single default physical layer, because this protocol does not
            // tell layers apart.
            return new PhysicalLayer(Guid.Empty, "Default Physical Layer");
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformManufacturerId()
        {
            // Null means no manufacturer id is reported.
            return null;
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformDeviceTypeId()
        {
            // Built with the same key, CanOpenInfo.IdDeviceName, that the ident info uses for the
            // device type.
            return new DeviceScanValue(CanOpenInfo.IdDeviceName, DeviceName);
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformSoftwareRevision()
        {
            return new DeviceScanValue(CanOpenInfo.IdSoftwareRevision, SoftwareRevision);
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformHardwareRevision()
        {
            return new DeviceScanValue(CanOpenInfo.IdHardwareRevision, HardwareRevision);
        }

        /// <inheritdoc />
        protected override DeviceAddress GetAddress()
        {
            // Wraps the bus address with a fixed first argument of 0. A null CanOpenAddress is
            // passed through as it is.
            return new DeviceAddress<CanOpenDeviceAddress>(0, CanOpenAddress);
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformSerialNumber()
        {
            // Null means there is no serial number.
            return null;
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformTag()
        {
            // Null means there is no tag.
            return null;
        }

        /// <inheritdoc />
        protected override FdtList<DeviceScanValue> TransformProtocolSpecificProperties()
        {
            // Null, not an empty list, means there are no properties.
            return null;
        }

        /// <inheritdoc />
        protected override DeviceScanValue TransformProtocolIdentificationProfile()
        {
            // Null means there is no identification profile.
            return null;
        }
    }
}
