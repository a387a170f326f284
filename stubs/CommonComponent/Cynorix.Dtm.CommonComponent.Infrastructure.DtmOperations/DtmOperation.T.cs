// Stand-in for the DTM component runtime's DtmOperation<TResult>: an operation with a result.
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class DtmOperation<TResult> : DtmOperation
    {
        private readonly Func<DtmOperationContext, DtmOperationCancellationToken, TResult> _func;
        private TResult _result;

        /// <summary>The operation completes with the function's return value (or the exception it throws).</summary>
        public DtmOperation(string name, Func<DtmOperationContext, DtmOperationCancellationToken, TResult> func, AsyncCallback callback = null, object asyncState = null)
            : base(name, callback, asyncState)
        {
            _func = func;
        }

        public DtmOperation(string name, Func<DtmOperationContext, TResult> func, AsyncCallback callback = null, object asyncState = null)
            : this(name, (context, token) => func(context), callback, asyncState)
        {
        }

        protected DtmOperation(string name, AsyncCallback callback, object asyncState)
            : base(name, callback, asyncState)
        {
        }

        /// <summary>
        /// Waits for the end of the operation; throws the exception it ended with.
        /// </summary>
        public TResult GetResult()
        {
            Wait();
            return _result;
        }

        /// <summary>Waits for the operation and gives its result.</summary>
        public static new TResult End(IAsyncResult asyncResult)
        {
            return ((DtmOperation<TResult>)asyncResult).GetResult();
        }

        protected override void Execute()
        {
            CompleteWithResult(_func(this, CancellationToken));
        }

        protected void CompleteWithResult(TResult result)
        {
            _result = result;
            Complete(null);
        }
    }
}
