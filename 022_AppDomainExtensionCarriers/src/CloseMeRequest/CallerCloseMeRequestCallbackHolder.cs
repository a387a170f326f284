/*
 * Stores the original CloseMeRequestHandler on the caller side and runs it, with no arguments,
 * each time InvokeCallback is called.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension.Carriers.CloseMeRequest
{
    internal class CallerCloseMeRequestCallbackHolder : CallerHolderBase
    {
        private readonly CloseMeRequestHandler _closeMeRequestHandler;

        public CallerCloseMeRequestCallbackHolder(CloseMeRequestHandler asyncCallback)
        {
            _closeMeRequestHandler = asyncCallback;
        }

        public void InvokeCallback()
        {
            _closeMeRequestHandler();
        }
    }
}
