using Fdt.Frame.Ui;

namespace AppDomainExtension.Carriers.CancelEvent
{
    /// <summary>
    /// ドメイン境界を越えるCancelEventHandlerデリゲートのラッパークラスです
    /// This is a class wrapping a CancelEventHandler delegate which exceed a domain boundary.
    /// </summary>
    internal class CallerCancelEventHandlerHolder : CallerHolderBase
    {
        private readonly CancelEventHandler _cancelEventHandler;

        public CallerCancelEventHandlerHolder(CancelEventHandler cancelEventHandler)
        {
            _cancelEventHandler = cancelEventHandler;
        }

        public bool InvokeCallback()
        {
            // Runs synchronously, so the calling domain blocks until the handler answers.
            return _cancelEventHandler();
        }
    }
}
