// Stand-in for Cynorix.Dtm.Channels.ModuleChannelGroup, an FDT 2 group of a module's channel items (only what the parts call).
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Channels
{
    [DataContract]
    public class ModuleChannelGroup : ChannelItem
    {
        [DataMember]
        public FdtList<ChannelItem> ChannelItems { get; set; }
    }
}
