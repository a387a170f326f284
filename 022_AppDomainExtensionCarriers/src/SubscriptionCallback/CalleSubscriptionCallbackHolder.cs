/*
 * Hands out a SubscriptionCallback that wraps each TransactionResponse in a carrier chosen by
 * ParameterCarrierFactory and passes it to the caller-side holder. That holder derives from
 * MarshalByRefObject, so it is called by reference, while the serializable carrier holding the
 * response travels by value.
 */
using AppDomainExtension.Carriers.Parameter;
using Cynorix.Communication;

namespace AppDomainExtension.Carriers.SubscriptionCallback
{
    internal class CalleSubscriptionCallbackHolder : CalleHolderBase
    {
        private readonly CallerSubscriptionCallbackHolder _callerSubscriptionCallback;

        public CalleSubscriptionCallbackHolder(
            CallerSubscriptionCallbackHolder callerSubscriptionCallback)
            : base(callerSubscriptionCallback)
        {
            _callerSubscriptionCallback = callerSubscriptionCallback;
        }

        private void InvokeDelegate(TransactionResponse transactionResponse)
        {
            _callerSubscriptionCallback.InvokeCallback(
                ParameterCarrierFactory.Create(transactionResponse));
        }

        public Cynorix.Communication.SubscriptionCallback GetSubscriptionCallback()
        {
            return new Cynorix.Communication.SubscriptionCallback(InvokeDelegate);
        }
    }
}
