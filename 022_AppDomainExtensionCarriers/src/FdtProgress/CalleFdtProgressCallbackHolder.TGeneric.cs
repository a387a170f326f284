using AppDomainExtension.Carriers.Parameter;
using Fdt;

namespace AppDomainExtension.Carriers.FdtProgress
{
    /// <summary> A callee FDT progress callback holder. </summary>
    /// <typeparam name="T"> Generic type parameter.</typeparam>
    internal class CalleFdtProgressCallbackHolder<T> : CalleHolderBase
    {
        private readonly CallerFdtProgressCallbackHolder<T> _originalDelegate;

        public CalleFdtProgressCallbackHolder(
            CallerFdtProgressCallbackHolder<T> progressCallback)
            : base(progressCallback)
        {
            _originalDelegate = progressCallback;
        }

        /// <summary> Invokes the delegate described by progressInfo. </summary>
        /// <param name="progressInfo"> Information describing the progress.</param>
        /// <param name="asyncState"> State of the asynchronous.</param>
        private void InvokeDelegate(
            ProgressInfo<T> progressInfo,
            object asyncState)
        {
            // ProgressInfo<T> must be supported by ParameterCarrierFactory, otherwise it throws
            // ArgumentException here.
            _originalDelegate.InvokeCallback(ParameterCarrierFactory.Create(progressInfo));
        }

        /// <summary> Gets the progress callback. </summary>
        /// <returns> The progress callback. </returns>
        public ProgressCallback<T> GetProgressCallback()
        {
            // A new delegate per call, each keeping this holder reachable.
            return new ProgressCallback<T>(InvokeDelegate);
        }
    }
}
