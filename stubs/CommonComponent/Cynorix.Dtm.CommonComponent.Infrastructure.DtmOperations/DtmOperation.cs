// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using System.Threading;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>
    /// An operation the DTM runs through its operation controller; it is the IAsyncResult of the
    /// Begin/End pairs. End waits for it and rethrows what its body threw; Cancel sets its token.
    /// </summary>
    public class DtmOperation : IAsyncResult
    {
        private readonly Action<DtmOperationContext, DtmOperationCancellationToken> _action;
        private readonly AsyncCallback _asyncCallback;
        private readonly ManualResetEvent _done = new ManualResetEvent(false);
        private volatile bool _isCompleted;

        public DtmOperation(string name, Action<DtmOperationContext, DtmOperationCancellationToken> action,
            AsyncCallback asyncCallback = null, object asyncState = null)
        {
            Name = name;
            _action = action;
            _asyncCallback = asyncCallback;
            AsyncState = asyncState;
        }

        public string Name { get; }

        public string ExecutionGroupName { get; set; }

        public DtmOperationCancellationToken CancellationToken { get; } = new DtmOperationCancellationToken();

        public Exception Exception { get; private set; }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => _done;

        public bool CompletedSynchronously { get; internal set; }

        public bool IsCompleted => _isCompleted;

        /// <summary>Runs the body; called by the controller on the thread it chose.</summary>
        public void Run()
        {
            try
            {
                RunBody(new DtmOperationContext(this), CancellationToken);
            }
            catch (Exception e)
            {
                SetException(e);
                return;
            }
            OnBodyReturned();
        }

        protected virtual void RunBody(DtmOperationContext context, DtmOperationCancellationToken token)
        {
            _action(context, token);
        }

        /// <summary>A plain operation is complete when its body returns; a manual one waits for SetCompleted.</summary>
        protected virtual void OnBodyReturned()
        {
            SetCompleted();
        }

        public void SetCompleted()
        {
            if (_isCompleted)
                return;
            _isCompleted = true;
            _done.Set();
            _asyncCallback?.Invoke(this);
        }

        public void SetException(Exception exception)
        {
            Exception = exception;
            SetCompleted();
        }

        public void Wait()
        {
            _done.WaitOne();
        }

        /// <summary>
        /// Runs the action once this operation has completed (successfully or not), as a new
        /// operation on a worker thread; the action gets the new operation and this one.
        /// </summary>
        public DtmOperation ContinueWith(Action<DtmOperation, DtmOperation> action, DtmOperationThreadType threadType)
        {
            DtmOperation continuation = null;
            continuation = new DtmOperation(Name + ".ContinueWith", (context, token) => action(continuation, this)) { ExecutionGroupName = ExecutionGroupName };
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Wait();
                continuation.Run();
            });
            return continuation;
        }

        public static void End(IAsyncResult asyncResult)
        {
            var operation = (DtmOperation)asyncResult;
            operation.Wait();
            if (operation.Exception != null)
                throw operation.Exception;
        }

        public static void Cancel(IAsyncResult asyncResult)
        {
            (asyncResult as DtmOperation)?.CancellationToken.Cancel();
        }

        public override string ToString() => Name;
    }
}
