/*
 * Data contract for one simulation entry: string Id, Label and Value plus an IsActive flag, all
 * serialized as DataMembers.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SimulationItem
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
