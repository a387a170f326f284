// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.IChannelController, the DTM component runtime's controller of a DTM's channels (only what the parts call).
using System.Collections.Generic;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    public interface IChannelController
    {
        /// <summary>Publishes the DTM's communication channels (id, name, bus categories) to the frame.</summary>
        void SetCommunicationChannels(IEnumerable<CommunicationChannelConfiguration> channelConfigurations);
    }
}
