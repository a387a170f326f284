using System;
using Cynorix.Communication;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Cynorix.InteractionManagement.Logging.Loggers;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	/// <summary>
	/// Queues callbacks and events of DTM objects and runs them on its dispatch thread. Each object using
	/// the handler holds one reference on it.
	/// </summary>
	internal interface IInvokeJobHandler
	{
		void AddEventRaiseJob(IEventLogger eventLogger, Delegate[] invocationList, params object[] objects);

		void AddAsyncCallbackJob(IAsyncCallInteractor asyncCallInteractor);

		void AddAsyncProgressJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo progressInfo);

		void AddAsyncProgressJob<T>(IAsyncCallInteractor asyncCallInteractor, ProgressInfo<T> progressInfo);

		void AddAsyncAbortJob(IAbortCallbackInteractor abortCallbackInteractor, AbortMessage abortMessage);

		void AddAsyncSubscriptionJob(ISubscriptionCallbackInteractor subscriptionCallbackInteractor, TransactionResponse transcationInfo);

		void IncrementReferenceCounter();

		void DecrementReferenceCounter();
	}
}
