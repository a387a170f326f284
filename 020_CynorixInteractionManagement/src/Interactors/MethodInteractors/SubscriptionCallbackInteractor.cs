/*
 * Wraps a caller's subscription callback so that each transaction response pushed by an
 * asynchronous operation is queued as a job before it reaches the caller. BeginXyzPsa in
 * AsyncCallInteractor creates one of these and passes its SubscriptionCallback method to the begin
 * method. The queued job carries this interactor and the response, and SignalAsyncSubscription
 * logs the response and forwards it to the stored callback.
 */
using System;
using Cynorix.Communication;
using Cynorix.InteractionManagement.Logging.LogEntries;


namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    internal class SubscriptionCallbackInteractor : InvokeInteractorBase, ISubscriptionCallbackInteractor
    {
        #region Members
        private readonly IInfrastructureService _infrastructureService;
        private readonly SubscriptionCallback _subscriptionCallback;
        #endregion

        #region Constructor And Destructor
        internal SubscriptionCallbackInteractor(IInfrastructureService infrastructureService,uint interactorId,string interfaceName, SubscriptionCallback subscriptionCallback)
            :base(infrastructureService,interactorId,interfaceName)
        {
            _infrastructureService = infrastructureService;
            _subscriptionCallback = subscriptionCallback;
        }
        #endregion

        #region ISubscriptionCallbackInteractor Members
        public void SignalAsyncSubscription(TransactionResponse transcationInfo)
        {
            var methodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (methodLogger != null)
            {
                methodEnder = methodLogger.BeginMethod(AsyncLogEntryType.Subscribe, string.Empty, transcationInfo);
            }

            if (_subscriptionCallback != null)
            {
                // Unlike the abort callback, this one is never cleared, so every response
                // signalled here reaches the caller, not just the first.
                _subscriptionCallback(transcationInfo);
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod();
            }
        }
        #endregion

        internal void SubscriptionCallback(TransactionResponse transcationInfo)
        {
            _infrastructureService.InvokeJobHandler.AddAsyncSubscriptionJob(this, transcationInfo);
        }
    }
}
