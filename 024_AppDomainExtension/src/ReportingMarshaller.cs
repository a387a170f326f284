/*
 * Exposes an IReporting object across the remoting boundary. The available reports are returned
 * wrapped in a carrier. Report generation follows the Begin/Cancel/End pattern, with base class
 * helpers taking the async result carrier that Begin returned.
 */
using System; 

using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Marshaller;

using Fdt; 
using Cynorix.Dtm; 
using Cynorix.Dtm.Reporting; 
using Cynorix.Dtm.Ui; 


namespace AppDomainExtension
{
    internal class ReportingMarshaller : MarshallerBase<Cynorix.Dtm.IReporting>, IReportingRemoteable
    {
        internal ReportingMarshaller(Cynorix.Dtm.IReporting realObject)
            :base(realObject) {}

        #region Properties
        public ParameterCarrier<ReportInfo> Reports
        {
            get 
            {
                // The ReportInfo is wrapped on every read and never cached.
                return ParameterCarrierFactory.Create<ReportInfo>(RealObject.Reports);
            }
        }
        #endregion Properties

        #region Methods
		public CalleAsyncResultCarrier BeginGenerateReport(ParameterCarrier<int> reportId, ParameterCarrier<Uri> directoryPath, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
		{
            // Report id and directory carriers come first, followed by the progress, callback and
            // state holders.
            return InvokeBegin<int, Uri>(RealObject.BeginGenerateReport, reportId, directoryPath, progress, callback, asyncState);
		}
		public void CancelGenerateReport(CalleAsyncResultCarrier asyncResult)
		{
			// Needs the carrier from BeginGenerateReport to identify the running generation.
			InvokeCancel(RealObject.CancelGenerateReport, asyncResult);
		}
		public ParameterCarrier<string> EndGenerateReport(CalleAsyncResultCarrier asyncResult)
		{
			// The string from the real End call is returned as a carrier.
			return InvokeEnd(RealObject.EndGenerateReport, asyncResult);
		}
        #endregion Methods	
    }
}
