using AppDomainExtension.Carriers.Parameter;
using Fdt;

namespace AppDomainExtension.Carriers.FdtProgress
{
    /// <summary> A callee progress callback holder. </summary>
    internal class CalleFdtProgressCallbackHolder : CalleHolderBase
    {
        private readonly CallerFdtProgressCallbackHolder _originalDelegate;

        public CalleFdtProgressCallbackHolder(CallerFdtProgressCallbackHolder progressCallback)
            : base(progressCallback)
        {
            _originalDelegate = progressCallback;
        }

        /// <summary> Internal delegate to invoke the callback. </summary>
        /// <param name="progressInfo"> The progress information.</param>
        /// <param name="asyncState"> State of the asynchronous.</param>
        private void InvokeDelegate(
            ProgressInfo progressInfo, object asyncState)
        {
            // progressInfo goes across as a by-value carrier, or as null if it is null.
            _originalDelegate.InvokeCallback(ParameterCarrierFactory.Create(progressInfo));
        }

        /// <summary> Gets the progress callback. </summary>
        /// <returns> The progress callback. </returns>
        public ProgressCallback GetProgressCallback()
        {
            // Returns a delegate bound to this holder, keeping it alive while the delegate is in
            // use.
            return new ProgressCallback(InvokeDelegate);
        }
    }
}
