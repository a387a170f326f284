using System;
using Cynorix.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using System.Runtime.Serialization;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="SubscribeRequest"/> for ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenSubscribeRequest : SubscribeRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSubscribeRequest"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenSubscribeRequest()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSubscribeRequest"/> class.
        /// </summary>
        /// <param name="address">The DeviceAddress for subscribing.</param>
        public CanOpenSubscribeRequest(CanOpenDeviceAddress address)
        {
            // This overload leaves CommunicationReference at its default value. Use the
            // two-argument overload when the connection reference is known.
            Address = address;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSubscribeRequest"/> class.
        /// </summary>
        /// <param name="communicationReference">The communication reference created by the DTM.</param>
        /// <param name="address">The DeviceAddress for subscribing.</param>
        public CanOpenSubscribeRequest(Guid communicationReference, CanOpenDeviceAddress address)
        {
            // The reference links the subscription to an existing connection, and the address
            // picks the device on that connection.
            CommunicationReference = communicationReference;
            Address = address;
        }
        /// <summary>
        /// Gets or sets the Address. The address of a device.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CanOpenDeviceAddress Address { get; set; }
    }
}
