using System;
using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Pushes new observe data to the UI. Identification data and communication state are nullable
    /// and may be left null in an update.
    /// </summary>
    [DataContract]
    public class ObserveUpdateEventMessage
        : Cynorix.Dtm.DtmEventMessage
    {
        /// <summary>
        /// Gets the observe data Object
        /// </summary>
        [DataMember]
        public ObserveData ObserveData { get; set; }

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
