// Stand-in for the FDT 2 standard's Cynorix.Dtm.Channels.IChannels interface.
using System.Collections.Generic;
using Cynorix.Communication;

namespace Cynorix.Dtm.Channels
{
    public interface IChannels
    {
        event ChannelsChangedEventHandler ChannelsChanged;
        CommunicationChannelInfo CommunicationChannelInfos { get; }
        IEnumerable<KeyValuePair<string, ICommunicationChannel>> CommunicationChannels { get; }
    }
}
