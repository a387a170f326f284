using System.Globalization;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;

namespace Telsarel.CANopen.DataTypes.Dtm.Network
{
    /// <summary>
    /// Represents the <see cref="DeviceAddress"/> used with the ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenDeviceAddress : ProtocolDeviceAddress
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDeviceAddress"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenDeviceAddress()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CanOpenDeviceAddress class.
        /// </summary>
        /// <param name="address">The Address of the device</param>
        public CanOpenDeviceAddress(byte address)
        {
            // Any byte from 0 to 255 is accepted here, and no range check is made.
            Address = address;
        }

        /// <summary>
        /// Gets or sets the Address. The address of a device.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte Address { get; set; }

        /// <inheritdoc />
        protected override string TransformDeviceAddress()
        {
            // Gives at least two digits in the invariant culture. For example, 5 becomes "05", 42
            // becomes "42" and 200 becomes "200".
            return Address.ToString("D2", CultureInfo.InvariantCulture);
        }
    }
}
