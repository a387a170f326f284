// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    /// <summary>
    /// An operation whose body is handed the operation itself and completes it later by SetCompleted
    /// (or SetException); returning from the body does not complete it.
    /// </summary>
    public class ManualDtmOperation : DtmOperation
    {
        private readonly Action<ManualDtmOperation, DtmOperationCancellationToken> _action;

        public ManualDtmOperation(string name, Action<ManualDtmOperation, DtmOperationCancellationToken> action,
            AsyncCallback asyncCallback = null, object asyncState = null)
            : base(name, null, asyncCallback, asyncState)
        {
            _action = action;
        }

        protected override void RunBody(DtmOperationContext context, DtmOperationCancellationToken token)
        {
            _action(this, token);
        }

        protected override void OnBodyReturned()
        {
        }
    }
}
