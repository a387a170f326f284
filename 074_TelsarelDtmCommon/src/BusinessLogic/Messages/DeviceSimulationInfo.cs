/*
 * A serializable container holding the SimulationItem entries that describe a device's simulation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class DeviceSimulationInfo
    {
        [DataMember]
        public IEnumerable<SimulationItem> SimulationItems { get; set; }
    }
}
