using Fdt;
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace Telsarel.CANopen.DataTypes.Dtm
{
    /// <summary>
    /// This is the version for the device identification ID: "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenDeviceIdentInfo : ProtocolDeviceIdentInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDeviceIdentInfo"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between Dtm and FDT Frame).
        /// To get more Details refer to <see href="http://msdn.microsoft.com/en-us/library/system.runtime.serialization.iformatter.aspx">ISave Class</see>
        /// </summary>
        public CanOpenDeviceIdentInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDeviceIdentInfo"/> class.
        /// </summary>
        /// <param name="deviceName">Name of the device</param>
        /// <param name="hardwareRevision">Hardware revision of the device</param>
        /// <param name="softwareRevision">Software revision of the device</param>
        public CanOpenDeviceIdentInfo(DeviceIdentValue<string> deviceName, DeviceIdentValue<string> hardwareRevision, DeviceIdentValue<string> softwareRevision)
        {
            // Values are stored as given, without a null check. A null here passes null into
            // TransformSingleValue for that field.
            DeviceName = deviceName;
            HardwareRevision = hardwareRevision;
            SoftwareRevision = softwareRevision;
        }

        /// <summary>
        /// Gets or sets the HardwareRevision. Identifies hardware revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> HardwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareRevision. Identifies software revision.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> SoftwareRevision { get; set; }

        /// <summary>
        /// Gets or sets the DeviceName. 
        /// </summary>
        [DataMember(IsRequired = true)]
        public DeviceIdentValue<string> DeviceName { get; set; }

        /// <inheritdoc />
        protected override Guid GetProtocolId()
        {
            // Shares the same protocol Guid as the scan info and the communication messages.
            return CanOpenInfo.ProtocolGuid;
        }
       
        /// <inheritdoc />
        protected override DeviceIdentValue<string> TransformManufacturerId()
        {
            // Null means this protocol reports no manufacturer id.
            return null;
        }

        /// <inheritdoc />
        protected override DeviceIdentValue<string> TransformDeviceTypeId()
        {
            // The device name stands in as the device type id, under the key
            // CanOpenInfo.IdDeviceName.
            return TransformSingleValue(CanOpenInfo.IdDeviceName, DeviceName);
        }

        /// <inheritdoc />
        protected override DeviceIdentValue<string> TransformSoftwareRevision()
        {
            // The keys come from CanOpenInfo so that ident info and scan info use the same names
            // for each value.
            return TransformSingleValue(CanOpenInfo.IdSoftwareRevision, SoftwareRevision);
        }

        /// <inheritdoc />
        protected override DeviceIdentValue<string> TransformHardwareRevision()
        {
            return TransformSingleValue(CanOpenInfo.IdHardwareRevision, HardwareRevision);
        }

        /// <inheritdoc />
        protected override DeviceIdentValue<string> TransformProtocolIdentificationProfile()
        {
            // Null means there is no identification profile.
            return null;
        }

        /// <inheritdoc />
        protected override FdtList<DeviceIdentValue<string>> TransformProtocolSpecificProperties()
        {
            // Null, not an empty list, means there are no protocol-specific properties.
            return null;
        }

    }
}
