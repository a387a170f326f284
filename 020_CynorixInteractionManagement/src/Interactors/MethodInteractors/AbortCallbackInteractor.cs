/*
 * Wraps a caller's abort callback so that an abort raised by an asynchronous operation is queued
 * as a job instead of running the caller's code directly. BeginXyzApa in AsyncCallInteractor
 * builds one of these and passes its AbortCallback method to the begin method. The queued job
 * carries this interactor and the message, and SignalAsyncAbort logs the abort and runs the stored
 * callback.
 */
using Cynorix.Communication;
using Cynorix.InteractionManagement.Logging.LogEntries;


namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    internal class AbortCallbackInteractor : InvokeInteractorBase, IAbortCallbackInteractor
    {
        #region Members
        private readonly IInfrastructureService _infrastructureService;
        private AbortCallback _abortCallback;
        #endregion

        #region Constructor And Destructor
        internal AbortCallbackInteractor(
            IInfrastructureService infrastructureService,
            uint interactorId,
            string interfaceName,
            AbortCallback abortCallback)
            : base(infrastructureService, interactorId, interfaceName)
        {
            _infrastructureService = infrastructureService;
            _abortCallback = abortCallback;
        }
        #endregion

        #region IAbortCallbackInteractor Members
        public void SignalAsyncAbort(AbortMessage abortMessage)
        {

            var methodLogger= GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (methodLogger != null)
            {
                methodEnder = methodLogger.BeginMethod(AsyncLogEntryType.Abort, string.Empty, abortMessage);
            }

            if (_abortCallback != null)
            {
                _abortCallback(abortMessage);
                // Cleared after the first call, so any later abort signal on this interactor is
                // still logged but no longer reaches the caller.
                _abortCallback = null;
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod();
            }
        }
        #endregion

        internal void AbortCallback(AbortMessage abortMessage)
        {
            _infrastructureService.InvokeJobHandler.AddAsyncAbortJob(this, abortMessage);
        }
    }
}
