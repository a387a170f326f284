// Stand-in for the DTM component runtime's DtmOperation<TResult>: an operation with a result.
using System;

namespace Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations
{
    public abstract class DtmOperation<TResult> : DtmOperation
    {
        private TResult _result;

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

        protected void CompleteWithResult(TResult result)
        {
            _result = result;
            Complete(null);
        }
    }
}
