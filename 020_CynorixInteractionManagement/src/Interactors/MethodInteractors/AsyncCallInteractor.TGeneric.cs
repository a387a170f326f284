/*
 * Extends the non-generic async call interactor with begin methods whose progress reports carry a
 * typed intermediate result. Each begin method checks its arguments, logs the call and starts the
 * wrapped operation with this interactor's own ProgressCallback and the base AsyncCallback.
 * Progress and completion therefore come back as jobs on the infrastructure's job handler.
 * SignalAsyncProgress converts the reported ProgressInfo to the type T given to the constructor
 * and passes it, with AsyncState, to the stored callback.
 */
using System;
using Cynorix.InteractionManagement.Logging.Loggers;
using Cynorix.InteractionManagement.Logging.LogEntries;


namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{

    #region AsyncCallInteractor With Generic Type

    internal class AsyncCallInteractor<T> :
        AsyncCallInteractor
        where T : class
    {
        #region Members
        private readonly ProgressCallback<T> _progressCallback;
        #endregion

        #region Constructor And Destructor
        internal AsyncCallInteractor(IInfrastructureService infrastructureService
            , InteractorBase caller
            , ProgressCallback<T> progressCallback
            , AsyncCallback asyncCallback
            , Object asyncState) 
            : base (infrastructureService, caller, asyncCallback, asyncState)
        {
            // May be null, in which case SignalAsyncProgress only logs the report.
            _progressCallback = progressCallback;
        }
        #endregion
        #region IAsyncCallInteractor Members

        public override void BeginXyzPga<T1, T2>(BeginMethodPga<T1, T2> beginMethod
            , T1 arg1
            , ProgressCallback<T2> progress
            , AsyncCallback callback
            , Object asyncState)
        {
            arg1 = CheckArgument(arg1);
            MethodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Begin, beginMethod.Method.Name, arg1);
            }

            try
            {
                // The base AsyncCallback compares its argument to WrappedAsyncResult under this
                // same lock, so a completion arriving on another thread before beginMethod returns
                // waits until the result has been stored.
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, ProgressCallback, AsyncCallback, null);
                }
            }
            catch (Exception exception)
            {
                if (methodEnder != null)
                {
                    methodEnder.ReportException(exception);
                }
                // Rethrown with its original stack after the logger records it; WrappedAsyncResult
                // keeps whatever it held before, because the assignment never ran.
                throw;
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod(WrappedAsyncResult);
            }
        }

        public override void BeginXyzPga<T1, T2, T3>(BeginMethodPga<T1, T2, T3> beginMethod
            , T1 arg1
            , T2 arg2
            , ProgressCallback<T3> progress
            , AsyncCallback callback
            , Object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            MethodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Begin, beginMethod.Method.Name, arg1, arg2);
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, arg2, ProgressCallback, AsyncCallback, null);
                }
            }
            catch (Exception exception)
            {
                if (methodEnder != null)
                {
                    methodEnder.ReportException(exception);
                }
                throw;
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod(WrappedAsyncResult);
            }

        }

        public override void SignalAsyncProgress<T1>(ProgressInfo<T1> progressInfo)
        {
            IMethodEnder methodEnder = null;
            // MethodLogger is set only by a begin method, so a progress report that comes before
            // any begin call is passed on without being logged.
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Progress, string.Empty, progressInfo, AsyncState);
            }

            if (_progressCallback != null)
            {
                // Built from the untyped report: Message and PercentComplete are copied unchanged,
                // but the as cast gives null when the intermediate result is not a T. With T as
                // string, for example, an int intermediate result reaches the callback as null.
                var info = new ProgressInfo<T>
                {
                    Message = progressInfo.Message,
                    PercentComplete = progressInfo.PercentComplete,

                    IntermediateResult = progressInfo.IntermediateResult as T
                };
                _progressCallback(info, AsyncState);
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod();
            }

        }
        #endregion

        #region Private Functions
        private void ProgressCallback<T1>(ProgressInfo<T1> progressInfo, Object asyncState)
        {
            // Matches the ProgressCallback<T2> delegate through type inference and only queues the
            // report. The asyncState argument from the wrapped operation is not forwarded, and
            // SignalAsyncProgress uses this interactor's AsyncState instead.
            InfrastructureService.InvokeJobHandler.AddAsyncProgressJob(this, progressInfo);
        }
        #endregion
    }
    #endregion
}
