// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>
    /// The project as the runtime sees it: the DTM instances by system tag and which parent channel each
    /// one sits below.
    /// </summary>
    public class ProjectTopology : IFrameTopology
    {
        private readonly Dictionary<Guid, (IDeviceModel Model, string Label, ChannelReference Parent)> _nodes =
            new Dictionary<Guid, (IDeviceModel, string, ChannelReference)>();

        public void Add(Guid dtmSystemTag, IDeviceModel deviceModel, string label, ChannelReference parent = null)
        {
            _nodes[dtmSystemTag] = (deviceModel, label, parent);
        }

        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            var node = _nodes[dtmSystemTag];
            var source = new TaskCompletionSource<IDtmProxy>(asyncState);
            source.SetResult(new DtmProxy(node.Model, node.Label));
            callback?.Invoke(source.Task);
            return source.Task;
        }

        public IDtmProxy EndGetDtm(IAsyncResult asyncResult) => ((Task<IDtmProxy>)asyncResult).Result;

        public IEnumerable<TopologyNode> GetChildNodes(ChannelReference channel)
        {
            return _nodes.Where(n => n.Value.Parent != null && n.Value.Parent.DtmSystemTag == channel.DtmSystemTag && n.Value.Parent.ChannelId == channel.ChannelId)
                .Select(n => new TopologyNode(n.Key)).ToList();
        }
    }
}
