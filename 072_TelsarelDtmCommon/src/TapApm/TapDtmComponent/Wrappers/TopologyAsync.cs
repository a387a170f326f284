/*
 * Offers the frame's topology operations as tasks. Adding, moving, removing and repositioning
 * children, and fetching DTMs or supported types, bind the Begin and End methods of the object the
 * getter returns to ApmToTask.FromApm. Queries for nodes, ident info and DTM info are synchronous
 * and forward directly.
 */
using System;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt.Frame;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class TopologyAsync : LazyWrapper<ITopology>, ITopologyAsync
    {
        public TopologyAsync(Func<ITopology> getter) : base(getter)
        {
        }

        public Task<Guid> AddChildAsync(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor)
        {
            var wrappedObject = WrappedObject;
            // The first three type arguments are the inputs and the last is the result: the Guid
            // from EndAddChild becomes the task's value. Reading WrappedObject once keeps Begin
            // and End on a single topology instance.
            return ApmToTask.FromApm<TypeInfo, ChannelReference, Guid, Guid>(wrappedObject.BeginAddChild, wrappedObject.EndAddChild, dtmTypeInfo, destinationChannel, dtmSystemTagOfNewPredecessor);
        }

        public Task<IDtmProxy> GetDtmAsync(Guid dtmSystemTag)
        {
            var wrappedObject = WrappedObject;
            return ApmToTask.FromApm<Guid, IDtmProxy>(wrappedObject.BeginGetDtm, wrappedObject.EndGetDtm, dtmSystemTag);
        }

        public Task<FdtList<TypeInfo>> GetSupportedTypesAsync(DtmInfo dtmInfo, IProgress<ProgressInfo> progress)
        {
            var wrappedObject = WrappedObject;
            // The progress reporter is passed on, but none of these topology operations take a
            // CancellationToken or a cancel method.
            return ApmToTask.FromApm<DtmInfo, FdtList<TypeInfo>>(wrappedObject.BeginGetSupportedTypes, wrappedObject.EndGetSupportedTypes, dtmInfo, progress);
        }

        public Task MoveChildAsync(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor)
        {
            var wrappedObject = WrappedObject;
            // With no result, all four type arguments are inputs, matching a task that carries no
            // value.
            return ApmToTask.FromApm<Guid, ChannelReference, ChannelReference, Guid>(wrappedObject.BeginMoveChild, wrappedObject.EndMoveChild, dtmSystemTag, sourceChannel, destinationChannel, dtmSystemTagOfNewPredecessor);
        }

        public Task RemoveChildAsync(Guid dtmSystemTag, ChannelReference sourceChannel)
        {
            var wrappedObject = WrappedObject;
            return ApmToTask.FromApm<Guid, ChannelReference>(wrappedObject.BeginRemoveChild, wrappedObject.EndRemoveChild, dtmSystemTag, sourceChannel);
        }

        public Task RepositionChildAsync(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor)
        {
            var wrappedObject = WrappedObject;
            return ApmToTask.FromApm<Guid, Guid>(wrappedObject.BeginRepositionChild, wrappedObject.EndRepositionChild, dtmSystemTagOfChildtoReposition, dtmSystemTagOfNewPredecessor);
        }

        public ChildTopologyNodes GetChildNodes(ChannelReference channelReference)
        {
            // The query methods run synchronously on the caller's thread and return the underlying
            // results as they are.
            return WrappedObject.GetChildNodes(channelReference);
        }

        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)
        {
            return WrappedObject.GetDeviceIdentInfo(typeId, busCategory);
        }

        public FdtList<DtmInfo> GetDtmInfoList()
        {
            return WrappedObject.GetDtmInfoList();
        }

        public ParentTopologyNodes GetParentNodes()
        {
            return WrappedObject.GetParentNodes();
        }

        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter)
        {
            return WrappedObject.GetSiblingNodes(filter);
        }
    }
}
