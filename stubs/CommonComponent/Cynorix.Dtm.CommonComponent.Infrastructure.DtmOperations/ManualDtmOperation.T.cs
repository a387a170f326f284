// Stand-in for the DTM component runtime's ManualDtmOperation<TResult>: an operation whose work
// ends it itself by SetResult or SetException (an exception thrown by the work ends it too).
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class ManualDtmOperation<TResult> : DtmOperation<TResult>
    {
        private readonly Action<ManualDtmOperation<TResult>, DtmOperationCancellationToken> _action;

        public ManualDtmOperation(string name, Action<ManualDtmOperation<TResult>> action, AsyncCallback callback, object asyncState)
            : this(name, (operation, token) => action(operation), callback, asyncState)
        {
        }

        /// <summary>The function's return value becomes the result unless the work ended the operation itself.</summary>
        public ManualDtmOperation(string name, Func<ManualDtmOperation<TResult>, DtmOperationCancellationToken, TResult> func, AsyncCallback callback = null, object asyncState = null)
            : this(name, (Action<ManualDtmOperation<TResult>, DtmOperationCancellationToken>)((operation, token) =>
            {
                var result = func(operation, token);
                if (!operation.IsCompleted)
                {
                    operation.SetResult(result);
                }
            }), callback, asyncState)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation<TResult>, DtmOperationCancellationToken> action, AsyncCallback callback, object asyncState)
            : base(name, callback, asyncState)
        {
            _action = action;
        }

        public void SetResult(TResult result)
        {
            CompleteWithResult(result);
        }

        public void SetException(Exception exception)
        {
            Complete(exception);
        }

        protected override void Execute()
        {
            _action(this, CancellationToken);
        }
    }
}
