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
        /// Set in the constructor, with a private setter for the serializer only, so the set cannot
        /// be swapped from outside after the request is built.
        /// </summary>
        [DataMember]
        public CmSimulationData SimulationData { get; private set; }
    }
}
