// Stand-in for the DTM component runtime's ManualDtmOperation: an operation whose work ends it
// itself by SetCompleted or SetException (an exception thrown by the work ends it too).
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public class ManualDtmOperation : DtmOperation
    {
        private readonly Action<ManualDtmOperation, DtmOperationCancellationToken> _action;

        public ManualDtmOperation(string name, Action<ManualDtmOperation> action, AsyncCallback callback, object asyncState)
            : this(name, (operation, token) => action(operation), callback, asyncState)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation> action, AsyncCallback callback)
            : this(name, action, callback, null)
        {
        }

        public ManualDtmOperation(string name, Action<ManualDtmOperation, DtmOperationCancellationToken> action, AsyncCallback callback, object asyncState)
            : base(name, callback, asyncState)
        {
            _action = action;
        }

        public void SetCompleted()
        {
            Complete(null);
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
