// Stand-in for a DTM's node in the project topology: its parents (each with the channel it sits on) and children.
using System.Collections.Generic;

namespace OEMFDTContainer.Runtime
{
    public class TopologyNode : IDTMTopologyNode
    {
        private readonly Dictionary<string, string> _channelByParent = new Dictionary<string, string>();

        public TopologyNode(string nodeId)
        {
            NodeID = nodeId;
            Children = new TopologyNodeCollection();
            Parents = new TopologyNodeCollection();
        }

        public string NodeID { get; private set; }

        public TopologyNodeCollection Children { get; private set; }

        public TopologyNodeCollection Parents { get; private set; }

        public ITopologyNodeCollection ChildNodes
        {
            get { return Children; }
        }

        public ITopologyNodeCollection ParentNodes
        {
            get { return Parents; }
        }

        public string GetCommChannelID(string parentDtmId)
        {
            return _channelByParent.TryGetValue(parentDtmId, out var channel) ? channel : null;
        }

        public void Attach(TopologyNode parent, string channelId)
        {
            parent.Children.Add(this);
            Parents.Add(parent);
            _channelByParent[parent.NodeID] = channelId;
        }

        public void Detach(TopologyNode parent)
        {
            parent.Children.Remove(this);
            Parents.Remove(parent);
            _channelByParent.Remove(parent.NodeID);
        }
    }
}
