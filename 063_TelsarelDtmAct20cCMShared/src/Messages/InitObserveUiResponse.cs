using Cynorix.Dtm;
using System;
using System.Linq;
using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Represents the response for an observe init request.
    /// Contains the data to show the received messages from the device.
    /// </summary>
    [DataContract]
    public class InitObserveUiResponse : DtmResponseMessage
    {
        /// <summary>
        /// Gets or sets the observe data Object
        /// </summary>
        [DataMember]
        public ObserveData ObserveData { get; set; }

        /// <summary>
        /// Gets or sets the identification data object
        /// </summary>
        [DataMember]
        public IdentificationData IdentificationData { get; set; }

        /// <summary>
        /// Gets or sets the current communication state of the UI
        /// </summary>
        [DataMember]
        public CommunicationState CommunicationState { get; set; }
    }
}
