/*
 * Implements IComparison by forwarding instance-data and device-data comparisons to a
 * ComparisonProxy in the Begin/Cancel/End asynchronous pattern. Each IAsyncResult comes from the
 * proxy and must go back, unchanged, to the matching Cancel or End method.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ComparisonLifetimeWrapper : LifetimeWrapperBase<ComparisonProxy>, IComparison
    {
        internal ComparisonLifetimeWrapper(ComparisonProxy proxy)
            : base(proxy)
        {
        }

        /// <summary>
        /// The dataset to compare is passed to the proxy unchecked.
        /// </summary>
        public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginInstanceDataCompare(datasetToCompare, progress, callback, asyncState);
        }
        public void CancelInstanceDataCompare(IAsyncResult asyncResult)
        {
            Proxy.CancelInstanceDataCompare(asyncResult);
        }
        public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
        {
            return Proxy.EndInstanceDataCompare(asyncResult);
        }
        /// <summary>
        /// Device comparison takes no dataset argument; only the progress and completion callbacks
        /// are forwarded.
        /// </summary>
        public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginDeviceDataCompare(progress, callback, asyncState);
        }
        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            Proxy.CancelDeviceDataCompare(asyncResult);
        }
        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            return Proxy.EndDeviceDataCompare(asyncResult);
        }
    }
}
