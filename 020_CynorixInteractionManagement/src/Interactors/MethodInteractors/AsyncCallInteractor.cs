#if !SILVERLIGHT
using System;
using System.Windows;
#endif
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows.Threading;
using System.Security.Permissions;
using Cynorix.Communication;
using Cynorix.InteractionManagement.Logging.Loggers;
using Cynorix.InteractionManagement.Logging.LogEntries;



namespace Cynorix.InteractionManagement.Interactors.MethodInteractors
{
    #region AsyncCallInteractor Without Generic Type
    internal class AsyncCallInteractor :
        InvokeInteractorBase,
        IAsyncCallInteractor,
        IAsyncResult,
        IDisposable
    {
        #region Members
        protected readonly IInfrastructureService InfrastructureService;
        protected readonly object WrappedAsyncResultLock = new object();
        protected IAsyncResult WrappedAsyncResult;
        protected IAsyncMethodLogger MethodLogger;
        private readonly ManualResetEvent _asyncWaitHandle;
        private readonly int _beginThreadId;
        private AsyncCallback _asyncCallback;
        private ProgressCallback _progressCallback;
        #endregion
        #region Constructor And Destructor
        internal AsyncCallInteractor(IInfrastructureService infrastructureService
            , InteractorBase caller
            , AsyncCallback asyncCallback
            , Object asyncState)
            : base(infrastructureService, caller)
        {
            InfrastructureService = infrastructureService;
            _asyncCallback = asyncCallback;
            _beginThreadId = Thread.CurrentThread.ManagedThreadId;
            _asyncWaitHandle = new ManualResetEvent(false);
            AsyncState = asyncState;
            IsCompleted = false;
            CompletedSynchronously = false;

        }

        internal AsyncCallInteractor(IInfrastructureService infrastructureService
            , InteractorBase caller
            , ProgressCallback progressCallback
            , AsyncCallback asyncCallback
            , Object asyncState)
            : this(infrastructureService, caller, asyncCallback, asyncState)
        {
            _progressCallback = progressCallback;
        }
        #endregion

        #region IAsyncCallInteractor Members
        public bool IsCompleted
        {
            get;
            private set;
        }

        public System.Threading.WaitHandle AsyncWaitHandle
        {
            get { return _asyncWaitHandle; }
        }

        public Object AsyncState
        {
            get;
            private set;
        }

        public bool CompletedSynchronously
        {
            get;
            private set;
        }

        public void BeginXyzA(BeginMethodA beginMethod
            , AsyncCallback callback
            , Object asyncState)
        {
            MethodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Begin, beginMethod.Method.Name);
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(AsyncCallback, null);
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

        public void BeginXyzA<T1>(BeginMethodA<T1> beginMethod
            , T1 arg1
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
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, AsyncCallback, null);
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

        public void BeginXyzA<T1, T2>(BeginMethodA<T1, T2> beginMethod
            , T1 arg1
            , T2 arg2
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
                    WrappedAsyncResult = beginMethod(arg1, arg2, AsyncCallback, null);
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

        public void BeginXyzA<T1, T2, T3>(BeginMethodA<T1, T2, T3> beginMethod
            , T1 arg1
            , T2 arg2
            , T3 arg3
            , AsyncCallback callback
            , Object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            MethodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Begin, beginMethod.Method.Name, arg1, arg2, arg3);
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, arg2, arg3, AsyncCallback, null);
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

        public void BeginXyzA<T1, T2, T3, T4>(BeginMethodA<T1, T2, T3, T4> beginMethod
            , T1 arg1
            , T2 arg2
            , T3 arg3
            , T4 arg4
            , AsyncCallback callback
            , Object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            MethodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Begin, beginMethod.Method.Name, arg1, arg2, arg3, arg4);
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, arg2, arg3, arg4, AsyncCallback, null);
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

        public void BeginXyzPa(BeginMethodPa beginMethod
            , ProgressCallback progress
            , AsyncCallback callback
            , Object asyncState)
        {
            MethodLogger = GetAsyncMethodLogger();
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Begin, beginMethod.Method.Name);
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(ProgressCallback, AsyncCallback, null);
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

        public void BeginXyzPa<T1>(BeginMethodPa<T1> beginMethod
            , T1 arg1
            , ProgressCallback progress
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
                throw;
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod(WrappedAsyncResult);
            }
        }

        public void BeginXyzPa<T1, T2>(BeginMethodPa<T1, T2> beginMethod
            , T1 arg1
            , T2 arg2
            , ProgressCallback progress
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

        public void BeginXyzPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(BeginMethodPa<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10> beginMethod
            , T1 arg1
            , T2 arg2
            , T3 arg3
            , T4 arg4
            , T5 arg5
            , T6 arg6
            , T7 arg7
            , T8 arg8
            , T9 arg9
            , T10 arg10
            , ProgressCallback progress
            , AsyncCallback callback
            , Object asyncState)
        {
            arg1 = CheckArgument(arg1);
            arg2 = CheckArgument(arg2);
            arg3 = CheckArgument(arg3);
            arg4 = CheckArgument(arg4);
            arg5 = CheckArgument(arg5);
            arg6 = CheckArgument(arg6);
            arg7 = CheckArgument(arg7);
            arg8 = CheckArgument(arg8);
            arg9 = CheckArgument(arg9);
            arg10 = CheckArgument(arg10);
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
                    WrappedAsyncResult = beginMethod(arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, ProgressCallback, AsyncCallback, null);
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

        public virtual void BeginXyzPga<T1, T2>(BeginMethodPga<T1, T2> beginMethod
            , T1 arg1
            , ProgressCallback<T2> progress
            , AsyncCallback callback
            , Object asyncState)
        {
            throw new NotSupportedException();
        }

        public virtual void BeginXyzPga<T1, T2, T3>(BeginMethodPga<T1, T2, T3> beginMethod
            , T1 arg1
            , T2 arg2
            , ProgressCallback<T3> progress
            , AsyncCallback callback
            , Object asyncState)
        {
            throw new NotSupportedException();
        }

        public void BeginXyzApa<T1>(BeginMethodApa<T1> beginMethod
            , T1 arg1
            , AbortCallback abortCallback
            , ProgressCallback progress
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

            AbortCallback abortCallbackInteractor = null;
            if (abortCallback != null)
            {
                var interactor = new AbortCallbackInteractor(InfrastructureService, InteractorId, InterfaceName, abortCallback);
                abortCallbackInteractor = interactor.AbortCallback;
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, abortCallbackInteractor, ProgressCallback, AsyncCallback, null);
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

        public void BeginXyzPsa<T1>(BeginMethodPsa<T1> beginMethod
            , T1 arg1
            , ProgressCallback progress
            , SubscriptionCallback subscriptionCallback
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

            SubscriptionCallback subscriptionCallbackInteractor = null;
            if (subscriptionCallback != null)
            {
                var interactor = new SubscriptionCallbackInteractor(InfrastructureService, InteractorId, InterfaceName, subscriptionCallback);
                subscriptionCallbackInteractor = interactor.SubscriptionCallback;
            }

            try
            {
                lock (WrappedAsyncResultLock)
                {
                    WrappedAsyncResult = beginMethod(arg1, ProgressCallback, subscriptionCallbackInteractor, AsyncCallback, null);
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

        public TResult EndXyz<TResult>(Func<IAsyncResult, TResult> endMethod)
        {
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.End, endMethod.Method.Name, WrappedAsyncResult);
            }

            TResult result;
            try
            {
                WaitForSignal();
                result = endMethod(WrappedAsyncResult);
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
                methodEnder.EndMethod(result);
            }

            return result;
        }

        public void EndXyz(Action<IAsyncResult> endMethod)
        {
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.End, endMethod.Method.Name, WrappedAsyncResult);
            }

            try
            {
                WaitForSignal();
                endMethod(WrappedAsyncResult);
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
                methodEnder.EndMethod();
            }

        }

        public void CancelXyz(Action<IAsyncResult> cancelMethod)
        {
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Cancel, cancelMethod.Method.Name, WrappedAsyncResult);
            }

            try
            {
                cancelMethod(WrappedAsyncResult);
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
                methodEnder.EndMethod();
            }

        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="It is not clear about the exception type.")]
        public void SignalAsyncCallback()
        {
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Callback, string.Empty, WrappedAsyncResult);
            }

            CompletedSynchronously = _beginThreadId == Thread.CurrentThread.ManagedThreadId;
            IsCompleted = true;
            _asyncWaitHandle.Set();

            if (_asyncCallback != null)
            {
                try
                {
                    _asyncCallback(this);
                }
                catch (Exception exception)
                {
                    if (methodEnder != null)
                    {
                        methodEnder.ReportException(exception);
                    }
                }
            }

            _asyncCallback = null;
            _progressCallback = null;
            if (methodEnder != null)
            {
                methodEnder.EndMethod();
            }

        }

        public void SignalAsyncProgress(ProgressInfo progressInfo)
        {
            IMethodEnder methodEnder = null;
            if (MethodLogger != null)
            {
                methodEnder = MethodLogger.BeginMethod(AsyncLogEntryType.Progress, string.Empty, progressInfo, AsyncState);
            }

            if (_progressCallback != null)
            {
                var info = new ProgressInfo { Message = progressInfo.Message, PercentComplete = progressInfo.PercentComplete };
                _progressCallback(info, AsyncState);
            }

            if (methodEnder != null)
            {
                methodEnder.EndMethod();
            }

        }

        public virtual void SignalAsyncProgress<T>(ProgressInfo<T> progressInfo)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region Private Functions
        private void WaitForSignal()
        {

            if (InfrastructureService.UserInterfaceThreadId != null &&
               InfrastructureService.UserInterfaceThreadId.Value == Thread.CurrentThread.ManagedThreadId)
            {
                bool signaled = AsyncWaitHandle.WaitOne(200, false);
                while (!signaled)
                {
                    if (System.Windows.Forms.Application.MessageLoop)
                    {
                        System.Windows.Forms.Application.DoEvents();
                    }
                    if (IsWpfApplicationRunning())
                    {
                        DoEventsWpf();
                    }
                    signaled = AsyncWaitHandle.WaitOne(100, false);
                }
            }
            else
            {
                AsyncWaitHandle.WaitOne();
            }
        }

        // Kept out of WaitForSignal so that the WPF assembly is loaded only when this check runs
        // (on the UI thread), not whenever an End method waits.
        private static bool IsWpfApplicationRunning()
        {
            return Application.Current != null && Application.Current.Dispatcher != null;
        }

        [SecurityPermissionAttribute(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private static void DoEventsWpf()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
            Dispatcher.PushFrame(frame);
        }

        private static object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }

        protected void AsyncCallback(IAsyncResult asyncResult)
        {
            lock (WrappedAsyncResultLock)
            {
                if (asyncResult == null || !ReferenceEquals(asyncResult, WrappedAsyncResult))
                {
                    throw new InvalidOperationException("The async result is not the one which returned by the previous async begin method.");
                }
            }

            InfrastructureService.InvokeJobHandler.AddAsyncCallbackJob(this);
        }

        private void ProgressCallback(ProgressInfo progressInfo, Object asyncState)
        {
            InfrastructureService.InvokeJobHandler.AddAsyncProgressJob(this, progressInfo);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (_asyncWaitHandle != null)
            {
                _asyncWaitHandle.Close();
            }

            _asyncCallback = null;
            _progressCallback = null;
            var disposable = WrappedAsyncResult as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            WrappedAsyncResult = null;
        }

        #endregion

    }
    #endregion
}
