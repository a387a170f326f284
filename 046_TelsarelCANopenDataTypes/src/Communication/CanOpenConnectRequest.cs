using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="ConnectRequest"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenConnectRequest : ConnectRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenConnectRequest"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenConnectRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the CanOpenConnectRequest class.
        /// </summary>
        /// <param name="dtmSystemTag">DtmSystemTag from the FdtList Operation</param>
        /// <param name="address">CanOpenAddress of the device</param>
        public CanOpenConnectRequest(Guid dtmSystemTag, CanOpenDeviceAddress address)
        {
            // Values are stored as given. A null address is not rejected here.
            DtmSystemTag = dtmSystemTag;
            Address = address;
        }

        /// <summary>
        /// Gets or sets the Address. The address of a device.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CanOpenDeviceAddress Address { get; set; }

        /// <inheritdoc />
        public override Guid ProtocolId
        {
            // The value comes from CanOpenInfo and is not serialized with the message, so both
            // sides always agree on it.
            get
            {
                // Every instance returns the same shared Guid.
                return CanOpenInfo.ProtocolGuid;
            }
        }
    }
}
