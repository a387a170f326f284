// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.Comparison;
using Fdt;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm
{

    /// <summary>Compares a DTM's data set with another data set or with the device.</summary>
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
