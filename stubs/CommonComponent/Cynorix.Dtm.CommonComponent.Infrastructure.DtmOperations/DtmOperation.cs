// Stand-in for the DTM component runtime's DtmOperation: a named piece of work that an
// IDtmOperationController runs; it is the IAsyncResult of the Begin/End pair that started it.
using System;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperation : DtmOperationContext, IAsyncResult, IDisposable
    {
        private readonly Action<DtmOperationContext, DtmOperationCancellationToken> _action;
        private readonly AsyncCallback _callback;
        private readonly ManualResetEvent _completedEvent = new ManualResetEvent(false);
        private readonly object _lock = new object();
        private bool _isCompleted;
        private Exception _exception;

        /// <summary>
        /// The operation completes when the action returns (or throws).
        /// </summary>
        public DtmOperation(string name, Action<DtmOperationContext> action)
            : this(name, action, null, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext> action, AsyncCallback callback)
            : this(name, action, callback, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext> action, AsyncCallback callback, object asyncState)
            : this(name, (context, token) => action(context), callback, asyncState)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> action)
            : this(name, action, null, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> action, AsyncCallback callback)
            : this(name, action, callback, null)
        {
        }

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> action, AsyncCallback callback, object asyncState)
            : this(name, callback, asyncState)
        {
            _action = action;
        }

        protected DtmOperation(string name, AsyncCallback callback, object asyncState)
            : base(name)
        {
            _callback = callback;
            AsyncState = asyncState;
        }

        public object AsyncState { get; private set; }

        /// <summary>The execution group the operation was started in.</summary>
        public string ExecutionGroupName { get; set; }

        public WaitHandle AsyncWaitHandle
        {
            get { return _completedEvent; }
        }

        public bool CompletedSynchronously { get; internal set; }

        public bool IsCompleted
        {
            get
            {
                lock (_lock)
                {
                    return _isCompleted;
                }
            }
        }

        public void Cancel()
        {
            CancellationToken.Cancel();
        }

        /// <summary>
        /// Cancels the operation a begin method handed out.
        /// </summary>
        public static void Cancel(IAsyncResult asyncResult)
        {
            ((DtmOperation)asyncResult).Cancel();
        }

        /// <summary>
        /// Ends a begin/end pair: waits for the operation and throws the exception it ended with.
        /// </summary>
        public static void End(IAsyncResult asyncResult)
        {
            ((DtmOperation)asyncResult).Wait();
        }

        /// <summary>
        /// Waits for the end of the operation and throws the exception it ended with.
        /// </summary>
        public void Wait()
        {
            _completedEvent.WaitOne();
            if (_exception != null)
            {
                ExceptionDispatchInfo.Capture(_exception).Throw();
            }
        }

        /// <summary>Runs the action, given the continuation and this operation, once this operation has ended.</summary>
        public DtmOperation ContinueWith(Action<DtmOperation, DtmOperation> action, DtmOperationThreadType threadType)
        {
            DtmOperation continuation = null;
            continuation = new DtmOperation(Name + ".ContinueWith", (context, token) => action(continuation, this)) { ExecutionGroupName = ExecutionGroupName };
            ThreadPool.QueueUserWorkItem(_ =>
            {
                _completedEvent.WaitOne();
                continuation.Run();
            });
            return continuation;
        }
        public void Dispose()
        {
            _completedEvent.Close();
        }

        /// <summary>
        /// Runs the work; called by the operation controller.
        /// </summary>
        internal void Run()
        {
            try
            {
                Execute();
            }
            catch (Exception exception)
            {
                Complete(exception);
            }
        }

        protected virtual void Execute()
        {
            _action(this, CancellationToken);
            Complete(null);
        }

        /// <summary>
        /// Ends the operation once; later calls are ignored. The callback runs after the wait
        /// handle is set.
        /// </summary>
        protected void Complete(Exception exception)
        {
            lock (_lock)
            {
                if (_isCompleted)
                {
                    return;
                }
                _exception = exception;
                _isCompleted = true;
                _completedEvent.Set();
            }
            if (_callback != null)
            {
                _callback(this);
            }
        }
    }
}
