/*
 * Queued job that keeps a subscription callback interactor and a transaction response. When the
 * invoke job handler's worker thread or the watchdog's thread group runs DoExecute, the job passes
 * the response to SignalAsyncSubscription.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncSubscriptionCallbackInvokeJob : IInvokeJob
	{
		private readonly ISubscriptionCallbackInteractor _subscriptionCallbackInteractor;
		private readonly TransactionResponse _transactionInfo;

		public AsyncSubscriptionCallbackInvokeJob(ISubscriptionCallbackInteractor subscriptionCallbackInteractor, TransactionResponse transcationInfo)
		{
			_subscriptionCallbackInteractor = subscriptionCallbackInteractor;
			_transactionInfo = transcationInfo;
		}

		public void DoExecute()
		{
			_subscriptionCallbackInteractor.SignalAsyncSubscription(_transactionInfo);
		}
	}
}
