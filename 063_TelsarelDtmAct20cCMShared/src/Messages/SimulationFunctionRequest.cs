using System;
using System.Runtime.Serialization;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class SimulationFunctionRequest
        : SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        public SimulationFunctionRequest(Guid invokeId, CmSimulationData simulationData)
            : base(invokeId)
        {
            SimulationData = simulationData;
        }

        /// <summary>
        /// Get-only and set once in the constructor, so the set cannot be swapped after the request
        /// is built.
        /// </summary>
        [DataMember]
        public CmSimulationData SimulationData { get; }
    }
}
