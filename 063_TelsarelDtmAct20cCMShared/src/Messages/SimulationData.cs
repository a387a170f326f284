/*
 * Bundles a CmSimulationData with the AoRange, AiRange and AiMeasuringMethod settings for
 * transfer; AiRange is a plain int, unlike the enum-typed AoRange.
 */
using System.Runtime.Serialization;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class SimulationData
    {
        [DataMember]
        public CmSimulationData CmSimulationData { get; set; }

        [DataMember]
        public AORanges AoRange { get; set; }

        [DataMember]
        public int AiRange { get; set; }

        [DataMember]
        public AIMeasuringMethods AiMeasuringMethod { get; set; }
    }
}
