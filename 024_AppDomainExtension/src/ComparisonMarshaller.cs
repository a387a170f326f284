/*
 * Runs the asynchronous instance-data and device-data comparisons of the real IComparison object
 * for a caller that works with carriers. Each comparison follows a Begin, optional Cancel, End
 * sequence. Begin hands the progress and completion callback holders and the wrapped state to the
 * base class's InvokeBegin, and returns a CalleAsyncResultCarrier. The caller passes that same
 * carrier back to Cancel or End.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;

namespace AppDomainExtension
{
    internal class ComparisonMarshaller : MarshallerBase<IComparison>, IComparisonRemoteable
    {
        internal ComparisonMarshaller(IComparison realObject)
            : base(realObject)
        {
        }
        public CalleAsyncResultCarrier BeginInstanceDataCompare(IDatasetRemoteable datasetToCompare, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // The dataset arrives as an IDatasetRemoteable rather than a carrier, while the real
            // method takes an IDataset, so InvokeBegin has to adapt it before the call.
            return InvokeBegin(RealObject.BeginInstanceDataCompare, datasetToCompare, progress, callback, asyncState);
        }
        public void CancelInstanceDataCompare(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelInstanceDataCompare, asyncResult);
        }
        public ParameterCarrier<ComparisonResult> EndInstanceDataCompare(CalleAsyncResultCarrier asyncResult)
        {
            // The ComparisonResult goes back wrapped in a ParameterCarrier, which is the form the
            // marshaller interface declares for End results.
            return InvokeEnd<ComparisonResult>(RealObject.EndInstanceDataCompare, asyncResult);
        }
        public CalleAsyncResultCarrier BeginDeviceDataCompare(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // Device-data comparison takes no dataset; apart from that, the argument order matches
            // the instance-data comparison.
            return InvokeBegin(RealObject.BeginDeviceDataCompare, progress, callback, asyncState);
        }
        public void CancelDeviceDataCompare(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelDeviceDataCompare, asyncResult);
        }
        public ParameterCarrier<ComparisonResult> EndDeviceDataCompare(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd<ComparisonResult>(RealObject.EndDeviceDataCompare, asyncResult);
        }
    }
}
