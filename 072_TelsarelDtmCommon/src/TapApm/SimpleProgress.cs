using System;
using Fdt;

namespace Telsarel.Dtm.Common.TapApm
{
    /// <summary>
    /// Reports progress to an FDT progress callback, passing along the operation's async state.
    /// </summary>
    internal class SimpleProgress : IProgress<ProgressInfo>
    {
        private readonly ProgressCallback _progressCallback;
        private readonly object _asyncState;

        public SimpleProgress(ProgressCallback progressCallback, object asyncState)
        {
            _progressCallback = progressCallback;
            _asyncState = asyncState;
        }

        public void Report(ProgressInfo value)
        {
            _progressCallback?.Invoke(value, _asyncState);
        }
    }

    /// <summary>
    /// Reports progress with intermediate results to an FDT progress callback.
    /// </summary>
    internal class SimpleProgress<TProgress> : IProgress<ProgressInfo<TProgress>>
    {
        private readonly ProgressCallback<TProgress> _progressCallback;
        private readonly object _asyncState;

        public SimpleProgress(ProgressCallback<TProgress> progressCallback, object asyncState)
        {
            _progressCallback = progressCallback;
            _asyncState = asyncState;
        }

        public void Report(ProgressInfo<TProgress> value)
        {
            _progressCallback?.Invoke(value, _asyncState);
        }
    }
}
