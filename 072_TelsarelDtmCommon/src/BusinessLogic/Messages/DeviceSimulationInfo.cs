/*
 * Data contract whose only serialized member is a sequence of SimulationItem entries.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class DeviceSimulationInfo
    {
        [DataMember]
        public IEnumerable<SimulationItem> SimulationItems { get; set; }
    }
}
