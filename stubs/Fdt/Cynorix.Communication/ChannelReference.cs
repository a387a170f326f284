// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Communication
{

    /// <summary>Names a channel of a DTM: the DTM's system tag and the channel id.</summary>
    public class ChannelReference
    {
        public ChannelReference(Guid dtmSystemTag, string channelId)
        {
            DtmSystemTag = dtmSystemTag;
            ChannelId = channelId;
        }

        public Guid DtmSystemTag { get; }

        public string ChannelId { get; }
    }
}
