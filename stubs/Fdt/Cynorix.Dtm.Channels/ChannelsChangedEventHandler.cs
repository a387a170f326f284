// Stand-in for the FDT 2 standard's ChannelsChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm.Channels
{
    public delegate void ChannelsChangedEventHandler(Guid dtmSystemTag, CommunicationChannelInfo communicationChannelInfo);
}
