using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="ConnectResponse"/> for the ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenConnectResponse : ConnectResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenConnectResponse"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenConnectResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenConnectResponse"/> class.
        /// </summary>
        /// <param name="communicationReference">The communication reference created by the DTM</param>
        public CanOpenConnectResponse(Guid communicationReference)
        {
            // This is the reference created by the DTM. It must match the one the connect request
            // uses to link the response back.
            CommunicationReference = communicationReference;
        }
    }
}
