using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Message to transfer new diagnosis data to the UI.
    /// </summary>
    [DataContract]
    public class CmDiagnosisUpdateEventMessage : Cynorix.Dtm.DtmEventMessage
    {
        /// <summary>
        /// Gets the diagnosis data
        /// </summary>
        [DataMember]
        public CmDiagnosisData CmDiagnosisData { get; set; }

        /// <summary>
        /// Gets or sets the identification data object
        /// </summary>
        [DataMember]
        public IdentificationData? IdentificationData { get; set; }

        /// <summary>
        /// Gets or sets the current communication state of the UI
        /// </summary>
        [DataMember]
        public CommunicationState? CommunicationState { get; set; }
    }
}
