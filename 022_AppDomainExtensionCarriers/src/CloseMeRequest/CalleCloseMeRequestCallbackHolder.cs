/*
 * Provides a CloseMeRequestHandler bound to this holder. Invoking it calls InvokeCallback on the
 * caller-side holder, which runs the original handler. Only the call crosses over; no data is
 * passed.
 */
using Cynorix.Dtm.Ui;

namespace AppDomainExtension.Carriers.CloseMeRequest
{
    internal class CalleCloseMeRequestCallbackHolder : CalleHolderBase
    {
        private readonly CallerCloseMeRequestCallbackHolder _originalDelegate;

        public CalleCloseMeRequestCallbackHolder(CallerCloseMeRequestCallbackHolder original)
            :base(original)
        {
            _originalDelegate = original;
        }

        private void InvokeDelegate()
        {
            _originalDelegate.InvokeCallback();
        }

        public CloseMeRequestHandler GetCloseCallback()
        {
            return InvokeDelegate;
        }
    }
}
