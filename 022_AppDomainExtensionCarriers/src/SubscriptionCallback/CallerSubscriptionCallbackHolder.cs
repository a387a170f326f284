/*
 * Holds the original SubscriptionCallback on the caller side. Each InvokeCallback unwraps the
 * TransactionResponse with the carrier's Get and runs the callback with it.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Communication;

namespace AppDomainExtension.Carriers.SubscriptionCallback
{
    internal class CallerSubscriptionCallbackHolder : CallerHolderBase
    {
        private readonly Cynorix.Communication.SubscriptionCallback _subscriptionCallback;

        public CallerSubscriptionCallbackHolder(
            Cynorix.Communication.SubscriptionCallback subscriptionCallback)
        {
            _subscriptionCallback = subscriptionCallback;
        }

        public void InvokeCallback(
            ParameterCarrier<TransactionResponse> transactionResponse)
        {
            _subscriptionCallback.Invoke(transactionResponse.Get());
        }
    }
}
