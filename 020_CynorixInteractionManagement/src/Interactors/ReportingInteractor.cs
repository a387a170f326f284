using System;
using Cynorix.Dtm;
using Cynorix.Dtm.Reporting;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;

namespace Cynorix.InteractionManagement.Interactors 
{
    /// <summary>
    /// Represents the interactor of type Fdt.Dtm.Reporting
    /// </summary>
    internal class ReportingInteractor : Interactor<IReporting>, IReporting

    {
# region IReporting Members

        /// <summary>
        /// Gets the reports of the wrapped object.
        /// </summary>
        public ReportInfo Reports 
        {
            get
            {
                // The property name string identifies this read to the property interactor. The
                // lambda defers the actual read of the wrapped object until the infrastructure
                // runs it.
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("Reports", () => WrappedObject.Reports);
            }
        }

        /// <summary>
        /// Start generating a report.
        /// </summary>
        /// <param name="reportId">Report id to generate.</param>
        /// <param name="directoryPath">In this directory, the method cam create a newly created directory. Its name will be returned in the EndGenerateReport as the fully qualified name.</param>
        /// <param name="progress">Progress event handler, to be used for progress reporting.</param>
        /// <param name="callback">Should be set to 'null' as this call is interrupt capable.</param>
        /// <param name="asyncState">Should be set to 'null' as this call is interrupt capable.</param>
        /// <returns>Data for tracking an asynchronous call.</returns>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The report id and directory path are passed through unchecked. The returned call
            // interactor has to be given back to Cancel and End.
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            asyncCallInteractor.BeginXyzPa (WrappedObject.BeginGenerateReport, reportId, directoryPath, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        /// <summary>
        /// An asynchronous call can be cancelled with this method.
        /// </summary>
        /// <param name="asyncResult">Data for tracking an asynchronous call.</param>
        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            // Cancelling leaves the call interactor alive. EndGenerateReport still has to be
            // called to dispose it.
            CheckAsyncResult (asyncResult).CancelXyz (WrappedObject.CancelGenerateReport);
        }

        /// <summary>
        /// Finishes an asynchronous call.
        /// </summary>
        /// <param name="asyncResult">Data for tracking an asynchronous call.</param>
        /// <returns> Fully qualified path of the generated document.</returns>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult (asyncResult);
            // The path returned by the wrapped End method is kept before the call interactor is
            // disposed.
            string returnValue = callInteractor.EndXyz (WrappedObject.EndGenerateReport);
            callInteractor.Dispose ();
            return returnValue;
        }        
        # endregion

#region Interactor overrides

        /// <summary>
        /// This method is called during the construction of the interactor.
        /// Here the interactor must add the required event handlers of the wrapped object.
        /// </summary>
        protected override void AddEventHandlers() 
        {
        }

        /// <summary>
        /// This method is called before the interactor is finalized.
        /// Here the interactor must remove the previously added event handlers of the wrapped object.
        /// </summary>
        protected override void RemoveEventHandlers() 
        {
        }
        #endregion
    }
}
