/*
 * Contract for the process image of each bus master, addressed by a master id string: get and set
 * its description, set I/O signal info, and observe changes.
 */
using System.Threading.Tasks;

using Fdt;
using Fdt.Frame.Storage;
using Cynorix.Dtm.ProcessImage;

using System;
using System.Threading;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IProcessImageAsync
    {
        /// <summary>
        /// A settable list, unlike the other members here, which are methods or events.
        /// </summary>
        FdtList<BusMasterInfo> BusMasterInfo { get; set; }
        event ProcessImageChangedEventHandler ProcessImageChanged;
        Task<ProcessImageInfo> GetProcessImageInfoAsync(string masterId, IProgress<ProgressInfo> progress, CancellationToken cancellationToken);
        Task SetProcessImageInfoAsync(string masterId, ProcessImageInfo processImageDescription, IProgress<ProgressInfo> progress);
        void SetIOSignalInfo(string id, string frameApplicationTag, bool isLocked);
    }
}
