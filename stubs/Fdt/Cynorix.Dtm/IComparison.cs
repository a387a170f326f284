// Stand-in for Cynorix.Dtm.IComparison, an interface of the FDT 2 standard: compare the instance data with another dataset or with the device (only what the parts call).
using System;
using Cynorix.Dtm.Comparison;
using Fdt;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm
{
    public interface IComparison
    {
        IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelInstanceDataCompare(IAsyncResult asyncResult);

        ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult);

        IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void CancelDeviceDataCompare(IAsyncResult asyncResult);

        ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult);
    }
}
