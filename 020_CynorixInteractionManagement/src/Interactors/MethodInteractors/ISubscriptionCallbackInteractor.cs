using Cynorix.Communication;

namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    /// <summary>Hands a subscription response of a wrapped object on to the caller's subscription callback.</summary>
    internal interface ISubscriptionCallbackInteractor
    {
        void SignalAsyncSubscription(TransactionResponse transcationInfo);
    }
}
