// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    /// <summary>Holds the channels the DTM last published; the frame lists children under them.</summary>
    public class DtmChannels : IDtmChannels
    {
        public List<CommunicationChannelConfiguration> Channels { get; } = new List<CommunicationChannelConfiguration>();

        public void SetCommunicationChannels(IEnumerable<CommunicationChannelConfiguration> channels)
        {
            Channels.Clear();
            Channels.AddRange(channels);
        }
    }
}
