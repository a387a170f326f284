// Stand-in for a collection of topology nodes; the indexer throws for an id it does not hold.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace OEMFDTContainer.Runtime
{
    public class TopologyNodeCollection : ITopologyNodeCollection
    {
        private readonly List<TopologyNode> _nodes = new List<TopologyNode>();

        public ITopologyNode this[string nodeId]
        {
            get
            {
                TopologyNode node = _nodes.FirstOrDefault(n => n.NodeID == nodeId);
                if (node == null)
                {
                    throw new KeyNotFoundException(nodeId);
                }
                return node;
            }
        }

        public bool Contains(string nodeId)
        {
            return _nodes.Any(n => n.NodeID == nodeId);
        }

        public void Add(TopologyNode node)
        {
            if (!_nodes.Contains(node))
            {
                _nodes.Add(node);
            }
        }

        public void Remove(TopologyNode node)
        {
            _nodes.Remove(node);
        }

        public IEnumerator<ITopologyNode> GetEnumerator()
        {
            return _nodes.Cast<ITopologyNode>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
