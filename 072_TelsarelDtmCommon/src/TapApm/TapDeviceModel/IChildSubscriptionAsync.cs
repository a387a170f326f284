/*
 * Contract for starting and ending a subscription on a child channel.
 */
using System;

using System.Threading.Tasks;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;

using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IChildSubscriptionAsync
    {
        /// <summary>
        /// The callback is handed over only here, since termination takes no callback, so
        /// initialization is where it is registered.
        /// </summary>
        Task<SubscribeResponse> SubscriptionInitializationAsync(string channelId, SubscribeRequest request, SubscriptionCallback subscriptionCallback, IProgress<ProgressInfo> progress);
        Task<UnsubscribeResponse> SubscriptionTerminationAsync(string channelId, UnsubscribeRequest request, IProgress<ProgressInfo> progress);
    }

}
