/*
 * One serializable simulation entry: a string Id, a display label, a value kept as a string, and
 * whether the entry is active.
 */
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class SimulationItem
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
