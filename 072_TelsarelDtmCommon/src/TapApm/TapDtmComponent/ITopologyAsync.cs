/*
 * Topology contract that edits the device tree asynchronously and queries it synchronously: add,
 * move, remove and reposition children, look up proxies by system tag, and read child, parent and
 * sibling nodes.
 */
using System;

using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt.Frame;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface ITopologyAsync
    {
        /// <summary>
        /// Returns the system tag Guid of the added child, and the predecessor tag sets its
        /// position.
        /// </summary>
        Task<Guid> AddChildAsync(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor);
        
        Task<IDtmProxy> GetDtmAsync(Guid dtmSystemTag);

        Task<FdtList<TypeInfo>> GetSupportedTypesAsync(DtmInfo dtmInfo, IProgress<ProgressInfo> progress);
        Task MoveChildAsync(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor);
        Task RemoveChildAsync(Guid dtmSystemTag, ChannelReference sourceChannel);
        /// <summary>
        /// Repositioning names no channel, unlike add, move and remove.
        /// </summary>
        Task RepositionChildAsync(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor);

        ChildTopologyNodes GetChildNodes(ChannelReference channelReference);
        FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory);
        FdtList<DtmInfo> GetDtmInfoList();

        ParentTopologyNodes GetParentNodes();
        SiblingTopologyNodes GetSiblingNodes(Fdt.Frame.SiblingFilter filter);
    }
}
