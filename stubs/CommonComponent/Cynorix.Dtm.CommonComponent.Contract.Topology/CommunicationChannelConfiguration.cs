// Stand-in for Cynorix.Dtm.CommonComponent.Contract.Topology.CommunicationChannelConfiguration, a class of the DTM component runtime: one communication channel a DTM offers (only what the parts call).
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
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

        public FdtList<BusCategory> BusCategories { get; private set; }
    }
}
