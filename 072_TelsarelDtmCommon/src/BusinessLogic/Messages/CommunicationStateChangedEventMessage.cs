/*
 * Event message derived from DtmEventMessage that carries a CommunicationState; the constructor
 * sets it once, the private setter keeps it fixed, and it is serialized as a DataMember.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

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
