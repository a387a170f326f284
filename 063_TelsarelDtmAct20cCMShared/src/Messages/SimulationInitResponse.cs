/*
 * Response returning SimulationData and IdentificationData, both fixed by the constructor. It also
 * carries a LockingFailed flag, which has a public setter and can change after construction.
 */
using Cynorix.Dtm;
using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class SimulationInitResponse
        : DtmResponseMessage
    {
        public SimulationInitResponse(SimulationData simulationData, IdentificationData identificationData)
        {
            IdentificationData = identificationData;
            SimulationData = simulationData;
        }

        /// <summary>
        /// Gets the identification data object
        /// </summary>
        [DataMember]
        public IdentificationData IdentificationData { get; private set; }

        /// <summary>
        /// Gets the simulation data info object.
        /// </summary>
        [DataMember]
        public SimulationData SimulationData { get; private set; }

        /// <summary>
        /// The constructor does not touch this flag, so it stays false unless the sender sets it
        /// explicitly.
        /// </summary>
        [DataMember]
        public bool LockingFailed { get; set; }
    }
}
