/*
 * Event message carrying a new CommunicationState. The value is set only in the constructor, and
 * its private setter still lets the data contract serializer restore it.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class CommunicationStateChangedEventMessage : DtmEventMessage
    {
        public CommunicationStateChangedEventMessage(CommunicationState communicationState)
        {
            CommunicationState = communicationState;
        }

        [DataMember]
        public CommunicationState CommunicationState { get; private set; }
    }
}
