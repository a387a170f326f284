using AppDomainExtension.Carriers.Parameter;
using Fdt;

namespace AppDomainExtension.Carriers.FdtProgress
{
    /// <summary> A caller FDT progress callback holder. </summary>
    /// <typeparam name="T"> Generic type parameter.</typeparam>
    internal class CallerFdtProgressCallbackHolder<T> : CallerHolderBase
    {
        private readonly object _asyncState;
        private readonly ProgressCallback<T> _progressCallback;

        public CallerFdtProgressCallbackHolder(
            ProgressCallback<T> progressCallback,
            object asyncState)
        {
            _progressCallback = progressCallback;
            _asyncState = asyncState;
        }

        /// <summary> Invokes the callback. </summary>
        /// <param name="progressInfo"> Progress information.</param>
        public void InvokeCallback(ParameterCarrier<ProgressInfo<T>> progressInfo)
        {
            // A null carrier (from null progress) throws here; each report gets the original
            // asyncState.
            _progressCallback(progressInfo.Get(), _asyncState);
        }
    }
}
