// Stand-in for the FDT 2 standard's Cynorix.Communication.ISubscription interface.
using System;
using Fdt;

namespace Cynorix.Communication
{
    public interface ISubscription
    {
        IAsyncResult BeginSubscriptionInitialization(SubscribeRequest request, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState);
        IAsyncResult BeginSubscriptionTermination(UnsubscribeRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState);
        SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult);
        UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult);
    }
}
