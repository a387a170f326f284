// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System.Collections.Generic;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.Topology
{
    /// <summary>One communication channel a DTM offers its children: its id, name and the bus categories it carries.</summary>
    public class CommunicationChannelConfiguration
    {
        public CommunicationChannelConfiguration(string channelId, string name, IEnumerable<BusCategory> busCategories)
        {
            ChannelId = channelId;
            Name = name;
            BusCategories = new FdtList<BusCategory>(busCategories);
        }

        public string ChannelId { get; }

        public string Name { get; }

        public FdtList<BusCategory> BusCategories { get; }
    }
}
