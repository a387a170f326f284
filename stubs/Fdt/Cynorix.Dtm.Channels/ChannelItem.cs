// Stand-in for Cynorix.Dtm.Channels.ChannelItem, the FDT 2 base of a DTM's channel items (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Channels
{
    [DataContract]
    public abstract class ChannelItem
    {
    }
}
