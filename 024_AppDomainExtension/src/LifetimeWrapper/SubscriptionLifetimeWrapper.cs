/*
 * Implements ISubscription by forwarding the start and end of a subscription to a
 * SubscriptionProxy as Begin/End pairs. The wrapper keeps no record of active subscriptions.
 * Pairing a termination with its earlier initialization is left to the caller and the proxy.
 */
using System;
using Fdt;
using Cynorix.Communication;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class SubscriptionLifetimeWrapper : LifetimeWrapperBase<SubscriptionProxy>, ISubscription
    {
        internal SubscriptionLifetimeWrapper(SubscriptionProxy proxy)
            : base(proxy)
        {
        }
        /// <summary>
        /// subscriptionCallback is separate from the completion callback and is handed to the
        /// proxy, which decides when it fires. The wrapper does not hold it or unregister it.
        /// </summary>
        public IAsyncResult BeginSubscriptionInitialization(SubscribeRequest request, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginSubscriptionInitialization(request, progress, subscriptionCallback, callback, asyncState);
        }
        public SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult)
        {
            return Proxy.EndSubscriptionInitialization(asyncResult);
        }
        /// <summary>
        /// Termination takes its own request object; nothing here links it to the IAsyncResult or
        /// response of an earlier initialization.
        /// </summary>
        public IAsyncResult BeginSubscriptionTermination(UnsubscribeRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginSubscriptionTermination(request, progress, callback, asyncState);
        }
        public UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult)
        {
            return Proxy.EndSubscriptionTermination(asyncResult);
        }
    }
}
