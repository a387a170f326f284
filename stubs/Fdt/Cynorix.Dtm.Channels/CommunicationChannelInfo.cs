// Stand-in for Cynorix.Dtm.Channels.CommunicationChannelInfo, the FDT 2 communication channels a DTM exposes (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Channels
{
    [DataContract]
    public class CommunicationChannelInfo : FdtDatatype<CommunicationChannelInfo>
    {
        [DataMember]
        public FdtList<ChannelItem> ChannelItems { get; set; }
    }
}
