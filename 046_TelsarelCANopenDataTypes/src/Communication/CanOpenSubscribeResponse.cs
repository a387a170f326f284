using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="SubscribeResponse"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenSubscribeResponse : SubscribeResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSubscribeResponse"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        ///   To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenSubscribeResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenSubscribeResponse"/> class.
        /// </summary>
        /// <param name="communicationReference">The communication reference created by the DTM</param>
        public CanOpenSubscribeResponse(Guid communicationReference)
        {
            // The reference is echoed from the subscribe request so the caller can match the
            // reply.
            CommunicationReference = communicationReference;
        }
    }
}
