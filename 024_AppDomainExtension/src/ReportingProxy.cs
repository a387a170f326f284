using System; 
using System.Runtime.Remoting; 

using Fdt; 
using Cynorix.Dtm; 
using Fdt.Frame; 
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui; 
using Cynorix.Dtm.Reporting; 

using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Marshaller;

namespace AppDomainExtension
{
    internal class ReportingProxy : ProxyBase<IReportingRemoteable>, IReporting
    {
        #region IReporting Members

        internal ReportingProxy(IReportingRemoteable marshaller)
            : base(marshaller)	{}

        #region Properties
		public ReportInfo Reports 
		{ 
			get 
			{ 
                // Each read crosses to the marshaller and unwraps the carrier it returns.
                return SafeGet<ReportInfo>(Marshaller.Reports);
			} 
		} 
        #endregion Properties

        #region Methods
        public IAsyncResult BeginGenerateReport(int reportId, System.Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
		{
            // The int and Uri type arguments match the order of the two value parameters.
            return InvokeBegin<int, System.Uri>(Marshaller.BeginGenerateReport, reportId, directoryPath, progress, callback, asyncState);
		}
		public void CancelGenerateReport(IAsyncResult asyncResult)
		{
			// Expects the IAsyncResult returned by BeginGenerateReport.
			InvokeCancel(Marshaller.CancelGenerateReport, asyncResult);
		}
		public string EndGenerateReport(IAsyncResult asyncResult)
		{
			// The string type argument tells the helper which value to unwrap from the
			// marshaller's End result.
			return InvokeEnd<string>(Marshaller.EndGenerateReport, asyncResult);
		}
        #endregion Methods	
        #endregion IReporting Members
    }
}
