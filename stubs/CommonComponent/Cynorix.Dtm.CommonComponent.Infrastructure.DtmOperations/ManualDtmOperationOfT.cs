// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>
    /// A manual operation with a result: the body's return value is kept as the result, and the
    /// operation completes when SetCompleted (or SetException) is called.
    /// </summary>
    public class ManualDtmOperation<T> : DtmOperation<T>
    {
        private readonly Func<ManualDtmOperation<T>, DtmOperationCancellationToken, T> _func;

        public ManualDtmOperation(string name, Func<ManualDtmOperation<T>, DtmOperationCancellationToken, T> func,
            AsyncCallback asyncCallback = null, object asyncState = null)
            : base(name, asyncCallback, asyncState)
        {
            _func = func;
        }

        protected override void RunBody(DtmOperationContext context, DtmOperationCancellationToken token)
        {
            var result = _func(this, token);
            if (!IsCompleted)
                SetResult(result);
        }

        protected override void OnBodyReturned()
        {
        }
    }
}
