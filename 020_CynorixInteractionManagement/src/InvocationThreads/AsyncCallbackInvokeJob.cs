/*
 * Queued job that calls SignalAsyncCallback on the stored async call interactor when the invoke
 * job handler's worker thread or the watchdog runs it.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncCallbackInvokeJob : IInvokeJob
	{
		private readonly IAsyncCallInteractor _asyncCallInteractor;

		internal AsyncCallbackInvokeJob(IAsyncCallInteractor asyncCallInteractor)
		{
			_asyncCallInteractor = asyncCallInteractor;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncCallback();
		}
	}
}
