/*
 * Implements IComparison for callers by forwarding every Begin, Cancel and End call to an
 * IComparisonRemoteable marshaller. Callers pass ordinary IDataset, ProgressCallback,
 * AsyncCallback and IAsyncResult values. The base class's InvokeBegin, InvokeCancel and InvokeEnd
 * turn these into the remoteable and carrier forms the marshaller declares, and unwrap the carrier
 * results on the way back.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Fdt.Frame.Storage;
using System;

namespace AppDomainExtension
{
    internal class ComparisonProxy : ProxyBase<IComparisonRemoteable>, IComparison
    {
        internal ComparisonProxy(IComparisonRemoteable marshaller)
            : base(marshaller)
        {
        }
        public IAsyncResult BeginInstanceDataCompare(IDataset datasetToCompare, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The IAsyncResult returned here is the handle to pass to CancelInstanceDataCompare or
            // EndInstanceDataCompare for this comparison.
            return InvokeBegin(Marshaller.BeginInstanceDataCompare, datasetToCompare, progress, callback, asyncState);
        }
        public void CancelInstanceDataCompare(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelInstanceDataCompare, asyncResult);
        }
        public ComparisonResult EndInstanceDataCompare(IAsyncResult asyncResult)
        {
            // Gets the ComparisonResult of the comparison that asyncResult identifies, unwrapped
            // from the marshaller's carrier.
            return InvokeEnd(Marshaller.EndInstanceDataCompare, asyncResult);
        }
        public IAsyncResult BeginDeviceDataCompare(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginDeviceDataCompare, progress, callback, asyncState);
        }
        public void CancelDeviceDataCompare(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelDeviceDataCompare, asyncResult);
        }
        public ComparisonResult EndDeviceDataCompare(IAsyncResult asyncResult)
        {
            return InvokeEnd(Marshaller.EndDeviceDataCompare, asyncResult);
        }
    }
}
