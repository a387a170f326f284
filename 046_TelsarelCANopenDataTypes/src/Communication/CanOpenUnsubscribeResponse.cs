using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="UnsubscribeResponse"/> for the ProtocolIdString "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenUnsubscribeResponse : UnsubscribeResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenUnsubscribeResponse"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        /// To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenUnsubscribeResponse()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenUnsubscribeResponse"/> class.
        /// </summary>
        /// <param name="communicationReference">Communication reference created by the DTM</param>
        public CanOpenUnsubscribeResponse(Guid communicationReference)
        {
            // The reference is echoed from the unsubscribe request so the caller can match the
            // reply.
            CommunicationReference = communicationReference;
        }
    }
}
