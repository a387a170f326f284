// Stand-in for the FDT 2 standard's Cynorix.Dtm.IComparison interface.
using System;
using Fdt;
using Fdt.Frame.Storage;
using Cynorix.Dtm.Comparison;

namespace Cynorix.Dtm
{
    public interface IComparison
    {
        IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState);
        IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelDeviceDataCompare(IAsyncResult asyncResult);
        void CancelInstanceDataCompare(IAsyncResult asyncResult);
        ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult);
        ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult);
    }
}
