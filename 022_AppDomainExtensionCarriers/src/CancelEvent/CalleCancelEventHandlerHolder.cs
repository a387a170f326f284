/*
 * Hands out a CancelEventHandler that calls the caller-side holder and returns its bool, so the
 * caller's handler decides the result. The delegate keeps this holder alive. When the holder is
 * finalized, the base class disconnects the caller-side holder.
 */
using Cynorix.Dtm.Ui;
using Fdt.Frame.Ui;

namespace AppDomainExtension.Carriers.CancelEvent
{
    /// <summary>
    /// ドメイン境界を越えるCancelEventHandlerデリゲートのラッパークラスです
    /// This is a class wrapping a CancelEventHandler delegate which exceed a domain boundary.
    /// </summary>
    internal class CalleCancelEventHandlerHolder : CalleHolderBase
    {
        private readonly CallerCancelEventHandlerHolder _callerCancelEventHandlerHolder;

        public CalleCancelEventHandlerHolder(CallerCancelEventHandlerHolder callerCancelEventHandlerHolder)
            : base(callerCancelEventHandlerHolder)
        {
            _callerCancelEventHandlerHolder = callerCancelEventHandlerHolder;
        }

        private bool InvokeDelegate()
        {
            return _callerCancelEventHandlerHolder.InvokeCallback();
        }

        public CancelEventHandler GetCancelEventHandler()
        {
            return InvokeDelegate;
        }
    }
}
