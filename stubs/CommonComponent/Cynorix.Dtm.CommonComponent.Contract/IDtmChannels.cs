// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract.Topology;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>The channels a DTM publishes to the frame, under which its children are placed.</summary>
    public interface IDtmChannels : IChannelController
    {
        void SetCommunicationChannels(IEnumerable<CommunicationChannelConfiguration> channels);
    }
}
