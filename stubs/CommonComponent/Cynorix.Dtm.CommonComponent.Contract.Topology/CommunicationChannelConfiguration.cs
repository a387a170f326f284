// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.CommunicationChannelConfiguration, a class of the DTM component runtime: one communication channel a DTM offers (only what the parts call).
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>One communication channel a DTM offers its children: its id, name and the bus categories it carries.</summary>
    public class CommunicationChannelConfiguration
    {
        public CommunicationChannelConfiguration(string channelId, string channelName, IEnumerable<BusCategory> busCategories)
        {
            ChannelId = channelId;
            ChannelName = channelName;
            BusCategories = new FdtList<BusCategory>(busCategories);
        }

        public string ChannelId { get; private set; }

        public string ChannelName { get; private set; }

        /// <summary>The channel's name; the same value as <see cref="ChannelName"/>.</summary>
        public string Name => ChannelName;

        public FdtList<BusCategory> BusCategories { get; private set; }
    }
}
