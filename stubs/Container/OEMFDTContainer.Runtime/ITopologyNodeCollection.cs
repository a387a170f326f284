// Stands in for the container's ITopologyNodeCollection: topology nodes by node id; the indexer throws for an unknown id.
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    public interface ITopologyNodeCollection : IEnumerable<ITopologyNode>
    {
        ITopologyNode this[string nodeId] { get; }

        bool Contains(string nodeId);
    }
}
