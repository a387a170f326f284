using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    /// <summary>
    /// Message to transfer new Simulation data info the UI.
    /// </summary>
    [DataContract]
    public class SimulationUpdateMessage : Cynorix.Dtm.DtmEventMessage
    {
        /// <summary>
        /// Gets the simulation data info object.
        /// </summary>
        [DataMember]
        public SimulationData SimulationData { get; set; }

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

        /// <summary>
        /// A plain bool, unlike the nullable members above, so an unset value arrives as false.
        /// </summary>
        [DataMember]
        public bool LockingFailed { get; set; }
    }
}
