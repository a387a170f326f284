// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm;
using Fdt;
using Fdt.Frame;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>
    /// The project as the runtime sees it: the DTM instances by system tag and which parent channel each
    /// one sits below.
    /// </summary>
    public class ProjectTopology : ITopology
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

        public ChildTopologyNodes GetChildNodes(ChannelReference channel)
        {
            var children = new ChildTopologyNodes();
            children.AddRange(_nodes.Where(n => n.Value.Parent != null && n.Value.Parent.DtmSystemTag == channel.DtmSystemTag && n.Value.Parent.ChannelId == channel.ChannelId)
                .Select(n => new TopologyNode(n.Key)));
            return children;
        }

        // The project's other topology services are not offered by this stand-in.
        public IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) => throw new NotSupportedException();

        public IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();

        public IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) => throw new NotSupportedException();

        public IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, object asyncState) => throw new NotSupportedException();

        public IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) => throw new NotSupportedException();

        public Guid EndAddChild(IAsyncResult asyncResult) => throw new NotSupportedException();

        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult) => throw new NotSupportedException();

        public void EndMoveChild(IAsyncResult asyncResult) => throw new NotSupportedException();

        public void EndRemoveChild(IAsyncResult asyncResult) => throw new NotSupportedException();

        public void EndRepositionChild(IAsyncResult asyncResult) => throw new NotSupportedException();

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory) => throw new NotSupportedException();

        public FdtList<DtmInfo> GetDtmInfoList() => throw new NotSupportedException();

        public ParentTopologyNodes GetParentNodes() => throw new NotSupportedException();

        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter) => throw new NotSupportedException();
    }
}
