// Stands in for the container's TopologyEvents: what the topology reports when nodes are added, moved or removed.
using System;

namespace OEMFDTContainer.Runtime
{
    public class TopologyEvents
    {
        public event Action<object, string, string> NodeAdded;

        public event Action<object, string, string, string, string, string> NodeMoved;

        public event Action<object, string, string> NodeRemoved;

        public event Action<object, ProgressEventArgs> Progress;

        public void OnNodeAdded(object sender, string nodeId, string parentNodeId)
        {
            NodeAdded?.Invoke(sender, nodeId, parentNodeId);
        }

        public void OnNodeMoved(object sender, string nodeId, string fromNodeId, string fromChannelId, string toNodeId, string toChannelId)
        {
            NodeMoved?.Invoke(sender, nodeId, fromNodeId, fromChannelId, toNodeId, toChannelId);
        }

        public void OnNodeRemoved(object sender, string nodeId, string parentNodeId)
        {
            NodeRemoved?.Invoke(sender, nodeId, parentNodeId);
        }

        public void OnProgress(object sender, ProgressEventArgs args)
        {
            Progress?.Invoke(sender, args);
        }
    }
}
