// Stand-in for the FDT 2 standard's Fdt.Frame.TopologyNode data type.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame
{
    [DataContract]
    public class TopologyNode : FdtDatatype<TopologyNode>
    {
        [DataMember]
        public Guid DtmSystemTag { get; set; }
        public TopologyNode(Guid dtmSystemTag)
        {
            DtmSystemTag = dtmSystemTag;
        }
    }
}
