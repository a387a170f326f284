using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="DisconnectResponse"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    public class CanOpenDisconnectResponse : DisconnectResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDisconnectResponse"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenDisconnectResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenDisconnectResponse"/> class.
        /// </summary>
        /// <param name="communicationReference">Communication reference created by the DTM</param>
        public CanOpenDisconnectResponse(Guid communicationReference)
        {
            // The reference is echoed from the disconnect request so the caller can match the
            // reply.
            CommunicationReference = communicationReference;
        }
    }
}
