/*
 * Queued jobs that hold a progress report until a job thread runs them, then hand it to the
 * interactor's SignalAsyncProgress. The non-generic job carries a plain ProgressInfo, and the
 * generic one carries a ProgressInfo<T> with a typed payload.
 */
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.InvocationThreads
{
	internal class AsyncProgressCallbackInvokeJob : IInvokeJob
	{
		private readonly IAsyncCallInteractor _asyncCallInteractor;
		private readonly ProgressInfo _progressInfo;

		internal AsyncProgressCallbackInvokeJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo progressInfo)
		{
			_asyncCallInteractor = asyncCallInteractor;
			_progressInfo = progressInfo;
		}

		public void DoExecute()
		{
			_asyncCallInteractor.SignalAsyncProgress(_progressInfo);
		}
	}

	internal class AsyncProgressCallbackInvokeJob<T> : IInvokeJob
	{
		private readonly IAsyncCallInteractor _asyncCallInteractor;
		private readonly ProgressInfo<T> _progressInfo;
		
		internal AsyncProgressCallbackInvokeJob(IAsyncCallInteractor asyncCallInteractor, ProgressInfo<T> progressInfo)
		{
			_asyncCallInteractor = asyncCallInteractor;
			_progressInfo = progressInfo;
		}

		public void DoExecute()
		{
			// T is given explicitly so that the generic SignalAsyncProgress overload receives the
			// typed payload.
			_asyncCallInteractor.SignalAsyncProgress<T>(_progressInfo);
		}
	}
}
