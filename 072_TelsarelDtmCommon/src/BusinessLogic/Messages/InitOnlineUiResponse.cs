/*
 * Response message derived from DtmResponseMessage that returns a CommunicationState and a
 * DeviceLockState, both taken from the constructor.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using Telsarel.Dtm.Common.BusinessLogic.Communication;
    using Cynorix.Dtm;

    [System.Runtime.Serialization.DataContractAttribute]
    public class InitOnlineUiResponse : DtmResponseMessage
    {
        public InitOnlineUiResponse(
           CommunicationState communicationState,
           DeviceLockState deviceLockState)
        {
            CommunicationState = communicationState;
            DeviceLockState = deviceLockState;
        }

        /// <summary>
        /// Both members use IsRequired = true, so a payload lacking either one fails to
        /// deserialize; both setters are public, unlike most messages here.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public CommunicationState CommunicationState { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public DeviceLockState DeviceLockState { get; set; }
    }
}
