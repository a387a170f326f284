// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>An operation that gives a result; End returns it.</summary>
    public class DtmOperation<T> : DtmOperation
    {
        private readonly Func<DtmOperationContext, DtmOperationCancellationToken, T> _func;

        public DtmOperation(string name, Func<DtmOperationContext, DtmOperationCancellationToken, T> func,
            AsyncCallback asyncCallback = null, object asyncState = null)
            : base(name, null, asyncCallback, asyncState)
        {
            _func = func;
        }

        protected DtmOperation(string name, AsyncCallback asyncCallback, object asyncState)
            : base(name, null, asyncCallback, asyncState)
        {
        }

        public T Result { get; private set; }

        public void SetResult(T result)
        {
            Result = result;
        }

        public T GetResult()
        {
            End(this);
            return Result;
        }

        protected override void RunBody(DtmOperationContext context, DtmOperationCancellationToken token)
        {
            Result = _func(context, token);
        }

        public static new T End(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
            return ((DtmOperation<T>)asyncResult).Result;
        }
    }
}
