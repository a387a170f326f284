/*
 * Queued job that keeps an abort callback interactor and its abort message. When the invoke job
 * handler's worker thread, or the watchdog's thread group, runs DoExecute, the job passes the
 * message to SignalAsyncAbort.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncAbortCallbackInvokeJob : IInvokeJob
	{
		private readonly IAbortCallbackInteractor _asyncCallInteractor;
		private readonly AbortMessage _abortMessage;

		public AsyncAbortCallbackInvokeJob(IAbortCallbackInteractor asyncCallInteractor, AbortMessage abortMessage)
		{
			_asyncCallInteractor = asyncCallInteractor;
			_abortMessage = abortMessage;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncAbort(_abortMessage);
		}
	}
}
