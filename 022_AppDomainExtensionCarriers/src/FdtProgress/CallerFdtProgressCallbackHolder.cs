/*
 * Keeps the original ProgressCallback and its asyncState on the caller side. InvokeCallback
 * unwraps the ProgressInfo from its carrier and runs the callback with it and the stored
 * asyncState. The asyncState that the callee-side delegate receives is not passed on.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;

namespace AppDomainExtension.Carriers.FdtProgress
{
    internal class CallerFdtProgressCallbackHolder : CallerHolderBase
    {
        private readonly object _asyncState;
        private readonly ProgressCallback _progressCallback;

        public CallerFdtProgressCallbackHolder(
            ProgressCallback progressCallback,
            object asyncState)
        {
            _progressCallback = progressCallback;
            _asyncState = asyncState;
        }

        /// <summary> Invokes the callback. </summary>
        /// <param name="progressInfo"> Progress information.</param>
        public void InvokeCallback(ParameterCarrier<ProgressInfo> progressInfo)
        {
            _progressCallback(progressInfo.Get(), _asyncState);
        }
    }
}
