/*
 * Combines progress reports from a fixed number of child operations into one progress stream. Each
 * receiver gets its own slot, and every report stores that child's percentage, sums all slots not
 * equal to -1, divides by the child count and forwards the average to the wrapped progress.
 */
using System;
using System.Linq;
using System.Threading;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    internal class AggregatedProgress<TProgressInfo> where TProgressInfo : Fdt.ProgressInfo, new()
    {
        private readonly IProgress<TProgressInfo> _progress;
        private readonly int _childCount;
        private readonly int[] _childProgress;
        private int _currentIndex = -1;
        public AggregatedProgress(IProgress<TProgressInfo> progress, int childCount)
        {
            _progress = progress;
            _childCount = childCount;
            _childProgress = new int[childCount];
        }
        public IProgress<TProgressInfo> CreateProgressReceiver()
        {
            // Slots are handed out in order from 0, so at most childCount receivers may be created
            // before the index falls outside the array.
            var index = Interlocked.Increment(ref _currentIndex);
            return new Progress<TProgressInfo>(info => UpdateProgress(index, info));
        }
        private void UpdateProgress(int index, TProgressInfo info)
        {
            _childProgress[index] = info.PercentComplete;
            var currentProgress = _childProgress.Where(progress => progress != -1).Sum();
            // Integer division: with 3 children reporting 50, 100 and 0, the sum 150 divided by 3
            // reports 50.
            TProgressInfo aggregatedInfo = new TProgressInfo { PercentComplete = currentProgress / _childCount };
            _progress.Report(aggregatedInfo);
        }
    }
}
