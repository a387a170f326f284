/*
 * Adapts a comparison core to the Begin/Cancel/End methods of IComparison. One comparison runs
 * against a dataset the caller passes in, and the other needs no input. Both hand the Core *Async
 * method to TaskToApm.Begin with progress, callback and asyncState, and both read a
 * ComparisonResult back through TaskToApm.End.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class ComparisonFacade : Facade<IComparisonAsync>, IComparison
    {
        public ComparisonFacade(IComparisonAsync comparisonAsync)
            : base(comparisonAsync)
        {

        }

        public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // IDataset is the only input type; ComparisonResult is the type EndInstanceDataCompare
            // reads back from the handle.
            return TaskToApm.Begin<IDataset, ComparisonResult>(
                    Core.InstanceDataCompareAsync,   
                    datasetToCompare,
                    progress,
                    callback,
                    asyncState);
        }

        public void CancelInstanceDataCompare(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
        {
             return TaskToApm.End<ComparisonResult>(asyncResult);
        }

        public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Passes no data of its own, only progress, callback and asyncState; the result still
            // comes back as a ComparisonResult through EndDeviceDataCompare.
            return TaskToApm.Begin(Core.DeviceDataCompareAsync,   
                                   progress,
                                   callback,
                                   asyncState);
        }

        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            return TaskToApm.End<ComparisonResult>(asyncResult);
        }
    }
}
