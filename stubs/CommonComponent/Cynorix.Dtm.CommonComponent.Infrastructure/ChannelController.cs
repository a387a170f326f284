// Stand-in for the DTM component runtime's channel controller: keeps the communication channels a DTM publishes, by id,
// for the frame to list.
using System.Collections.Generic;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.Topology;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class ChannelController : IChannelController
    {
        public IDictionary<string, CommunicationChannelConfiguration> CommunicationChannels { get; private set; } = new Dictionary<string, CommunicationChannelConfiguration>();

        public void SetCommunicationChannels(IEnumerable<CommunicationChannelConfiguration> channelConfigurations)
        {
            CommunicationChannels = channelConfigurations.ToDictionary(c => c.ChannelId);
        }
    }
}
