using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.CANopen.DataTypes.Communication
{
    /// <summary>
    /// Represents the <see cref="UnsubscribeRequest"/> for the ProtocolId "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893".
    /// It has been generated at the "XMLGeneratorTool".
    /// </summary>
    [DataContract]
    public class CanOpenUnsubscribeRequest : UnsubscribeRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenUnsubscribeRequest"/> class.
        ///
        /// This constructor is called during a deserialization.
        /// We need this constructor for binary serialization (i. e. during communication between DTM and FDT Frame).
        /// To get more Details refer <see cref="ISerializable"/>
        /// </summary>
        public CanOpenUnsubscribeRequest()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanOpenUnsubscribeRequest"/> class.
        /// </summary>
        /// <param name="communicationReference">Communication reference created by the DTM</param>
        public CanOpenUnsubscribeRequest(Guid communicationReference)
        {
            // The reference is the same one used for the subscription that this request ends.
            CommunicationReference = communicationReference;
        }
    }
}
