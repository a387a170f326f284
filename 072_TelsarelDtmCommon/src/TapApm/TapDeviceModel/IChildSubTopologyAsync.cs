/*
 * Contract for vetting and then announcing changes to the children on a channel: each add, remove
 * or reposition has a Validate method returning a bool and a matching notification method, and
 * addresses can be assigned to several children at once.
 */
using System;

using System.Threading.Tasks;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IChildSubTopologyAsync
    {
        /// <summary>
        /// Children are identified by system tag Guids, and the predecessor tag gives the place of
        /// the child among its siblings.
        /// </summary>
        Task<bool> ValidateAddChildAsync(string channelId, Cynorix.Dtm.TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);
        Task<bool> ValidateRemoveChildAsync(string channelId, Guid dtmSystemTag);
        Task<bool> ValidateRepositionChildAsync(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);
        Task ChildAddedAsync(string channelId, Cynorix.Dtm.TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);
        Task ChildRemovedAsync(string channelId, Guid dtmSystemTag);
        Task ChildRepositionedAsync(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);
        Task<FdtList<DeviceAddressInfo>> SetChildrenAddressesAsync(string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, IProgress<ProgressInfo> progress);
    }
}
