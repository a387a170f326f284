// Stand-in for a project's topology: places DTMs at the top or on a parent's channel, moves and removes
// them and reports each change through its events. A DTM fits at the top when it requires no protocol
// (a communication DTM), and below a parent when the parent supports one of the protocols it requires.
using System.Linq;

namespace OEMFDTContainer.Runtime
{
    public class Topology : ITopology
    {
        private readonly DTMList _dtms;
        private readonly TopologyNodeCollection _roots = new TopologyNodeCollection();
        private readonly TopologyNodeCollection _all = new TopologyNodeCollection();

        public Topology(DTMList dtms)
        {
            _dtms = dtms;
            Events = new TopologyEvents();
        }

        public ITopologyNodeCollection RootNodes
        {
            get { return _roots; }
        }

        public ITopologyNodeCollection AllNodes
        {
            get { return _all; }
        }

        public TopologyEvents Events { get; private set; }

        public IDTMTopologyNode AddDTM(string dtmId, string parentDtmId, string channelId, bool validate)
        {
            if (validate && !ValidateFitDTM(_dtms[dtmId].DTMTypeInfo, parentDtmId))
            {
                return null;
            }
            TopologyNode node = _all.Contains(dtmId) ? (TopologyNode)_all[dtmId] : new TopologyNode(dtmId);
            _all.Add(node);
            Place(node, parentDtmId, channelId);
            Events.OnNodeAdded(this, dtmId, parentDtmId);
            return node;
        }

        public void RemoveDTM(string dtmId, string parentDtmId, bool removeChildren)
        {
            TopologyNode node = (TopologyNode)_all[dtmId];
            Unplace(node, parentDtmId);
            if (node.Parents.Count() == 0 && !_roots.Contains(dtmId))
            {
                _all.Remove(node);
            }
            Events.OnNodeRemoved(this, dtmId, parentDtmId);
        }

        public void MoveDTM(string dtmId, string fromParentId, string toParentId, string toChannelId, bool validate)
        {
            TopologyNode node = (TopologyNode)_all[dtmId];
            if (validate && !ValidateFitDTM(_dtms[dtmId].DTMTypeInfo, toParentId))
            {
                throw new System.InvalidOperationException("The DTM does not fit there.");
            }
            string fromChannelId = fromParentId != null ? node.GetCommChannelID(fromParentId) : null;
            Unplace(node, fromParentId);
            Place(node, toParentId, toChannelId);
            Events.OnNodeMoved(this, dtmId, fromParentId, fromChannelId, toParentId, toChannelId);
        }

        public bool ValidateFitDTM(TypeInfoProvider typeInfo, string parentDtmId)
        {
            if (parentDtmId == null)
            {
                return typeInfo.RequiredProtocols.Length == 0;
            }
            IDTMListItem parent = _dtms[parentDtmId];
            return parent != null && parent.DTMTypeInfo.SupportedProtocols
                .Any(s => typeInfo.RequiredProtocols.Any(r => r.ProtocolId == s.ProtocolId));
        }

        public bool ValidateRemoveDTM(string dtmId, string parentDtmId)
        {
            if (!_all.Contains(dtmId))
            {
                return false;
            }
            return parentDtmId == null ? _roots.Contains(dtmId) : _all[dtmId].ParentNodes.Contains(parentDtmId);
        }

        private void Place(TopologyNode node, string parentDtmId, string channelId)
        {
            if (parentDtmId == null)
            {
                _roots.Add(node);
            }
            else
            {
                node.Attach((TopologyNode)_all[parentDtmId], channelId);
            }
        }

        private void Unplace(TopologyNode node, string parentDtmId)
        {
            if (parentDtmId == null)
            {
                _roots.Remove(node);
            }
            else
            {
                node.Detach((TopologyNode)_all[parentDtmId]);
            }
        }
    }
}
