namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    using System;
    using System.Globalization;

    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Globalization;

    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Reporting;

    /// <summary>
    /// An abstract base class for report components.
    /// </summary>
    public abstract class ReportingBase : IReporting
    {
        /// <summary>
        /// Kept for the lifetime of the component; every report label and description is translated
        /// through it, and generation starts on its DTM operation queue.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;

        /// <summary>
        /// Stays null until Reports is first read; AddReportGroup and AddExecutableReport write
        /// into it, so they may only run from InitializeReportInfo.
        /// </summary>
        private ReportInfo _reportInfo;

        /// <summary>
        /// Maps each report id to the document that produces it. It is created together with
        /// _reportInfo, so it is null until Reports has been read once.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, IReportDocument> _reportDocuments;

        private const string DefaultGroupLabel = "Default Group";

        /// <summary>
        /// When overridden in a derived class, initializes the _reportInfo member to get reports available for the device.
        /// </summary>
        /// <remarks>
        /// Use in combination with AddReportGroup and AddExecutableReport functionsreport to initialize _reportInfo member.
        /// </remarks>
        protected abstract void InitializeReportInfo ();

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportingBase"/> class.
        /// </summary>
        /// <param name="deviceModel">A device model that provides resources as well as properties of a device.</param>
        /// <param name="operationExecutionType">The DtmOperationExecutionType to use when initiationg the reporting operations.</param>
        protected ReportingBase (DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
        }

        /// <summary>
        /// Initiates an asynchronous operation to generate the report with the given id.
        /// </summary>
        /// <param name="reportId">Id of the report to generate.</param>
        /// <param name="directoryPath">Path to the location where report is to be created.</param>
        /// <param name="progress">Provides information about the progress of the execute operation.</param>
        /// <param name="callback">A callback that is invoked to tell that the asynchronous operation was completed.</param>
        /// <param name="asyncState">A state information that is passed from begin over the called callback to the end method.</param>
        /// <returns>An IAsyncResult type that give information about the result of the asynchronouse operation.</returns>
        public IAsyncResult BeginGenerateReport (int reportId, Uri directoryPath, ProgressCallback progress,
                                                AsyncCallback callback, object asyncState)
        {
            // The operation captures reportId, directoryPath and progress, so a single component
            // can run several generations at once, each with its own target folder.
            var operation = new ManualDtmOperation<string>("GenerateReport", (op, cancel) => GenerateReport(op, reportId, directoryPath, cancel, progress, asyncState), callback, asyncState);
            // _operationExecutionType decides how the operation is scheduled; the IAsyncResult is
            // returned only after Start has been called.
            _deviceModel.DtmComponent.DtmOperation.Start(operation, _operationExecutionType);
            return operation;
        }

        /// <summary>
        /// Cancels a pending asynchronous GenerateReport operation.
        /// </summary>
        /// <param name="asyncResult">An object that references the pending asynchronous operation.</param>
        public void CancelGenerateReport (IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<string>;
            // Only operations created by BeginGenerateReport can be cancelled; any other
            // IAsyncResult, or null, is rejected here instead of failing later with a null
            // reference.
            if (asyncResult is ManualDtmOperation<string> == false)
            {
                throw new ArgumentException("Could not interpret the asynchronous result.", "asyncResult");
            }

            // This only requests cancellation. GenerateReport checks for it after the file has
            // been written and deletes that file.
            operation.Cancel();
        }

        /// <summary>
        /// Ends an asynchronous operation to generate a report.
        /// </summary>
        /// <param name="asyncResult">An object that references the pending asynchronous operation.</param>
        /// <returns>A report id that references the generated report.</returns>
        public string EndGenerateReport (IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<string>;
            // Same type check as in CancelGenerateReport; null or any foreign IAsyncResult is
            // rejected.
            if (asyncResult is ManualDtmOperation<string> == false)
            {
                throw new ArgumentException("Could not interpret the asynchronous result.", "asyncResult");
            }

            // Returns the file name set by GenerateReport. An exception stored by SetException is
            // raised through this call.
            return operation.GetResult();
        }


        /// <summary>
        /// Gets information about the reports that are available.
        /// </summary>
        public ReportInfo Reports
        {
            get
            {
                // Built lazily. Both collections must exist before InitializeReportInfo runs,
                // because the Add methods write into them.
                if (_reportInfo == null)
                {
                    _reportInfo = new ReportInfo
                    {
                        AvailableReports = new FdtList<ReportItem>()
                    };

                    _reportDocuments = new System.Collections.Generic.Dictionary<int, IReportDocument>();
                    InitializeReportInfo();
                }

                return _reportInfo;
            }
        }

        /// <summary>
        /// Gets the <see cref="DeviceModelBase"/> instance.
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get
            {
                return _deviceModel;
            }
        }

        /// <summary>
        /// Adds a group of reports to a report hierarchy.
        /// </summary>
        /// <param name="parent">The parent group, if null the group is added as root level group.</param>
        /// <param name="labelToken">The token of the label that describes the group.</param>
        /// <returns>The new sub group.</returns>
        protected ReportGroup AddReportGroup(ReportGroup parent, ResourceToken labelToken)
        {
            // A constant token built from an empty string serves as the default description.
            return AddReportGroup(parent, labelToken, C(string.Empty));
        }

        /// <summary>
        /// Adds a group of reports to a report hierarchy.
        /// </summary>
        /// <param name="parent">The parent group, if null the group is added as root level group.</param>
        /// <param name="labelToken">The token of the label that describes the group.</param>
        /// <param name="descriptionToken">The token of the description that describes the group.</param>
        /// <returns>The new sub group.</returns>
        protected ReportGroup AddReportGroup(ReportGroup parent, ResourceToken labelToken, ResourceToken descriptionToken)
        {
            string label = DeviceModel.TranslateToken(labelToken);

            // A token that translates to null or empty text still yields a visible label.
            if (string.IsNullOrEmpty(label))
            {
                label = DefaultGroupLabel;
            }

            var group = new ReportGroup
            {
                Label = label,
                ReportItems = new FdtList<ReportItem>(),
                Description = DeviceModel.TranslateToken(descriptionToken),
            };

            // A null parent places the group at root level, directly in AvailableReports.
            if (parent != null)
            {
                parent.ReportItems.Add(group);
            }
            else
            {
                _reportInfo.AvailableReports.Add(group);
            }

            return group;
        }

        /// <summary>
        /// Adds an executable report to a report hierarchie.
        /// </summary>
        /// <param name="reportId">The unique id of the report. The reportId is used to generate the report.</param>
        /// <param name="reportDocument">The report document to generate the report.</param>
        /// <param name="parent">The parent group, if null the report is added as root level report.</param>
        /// <param name="labelToken">The token of the label that describes the report.</param>  
        /// <param name="containsOnlineData">Specifies if the report uses online data from device.</param>
        protected void AddExecutableReport(int reportId, IReportDocument reportDocument, ReportGroup parent, ResourceToken labelToken, bool containsOnlineData)
        {
            // Same defaults as AddReportGroup: an empty constant description, no linked function
            // and no application id.
            this.AddExecutableReport(reportId, reportDocument, parent, labelToken, containsOnlineData, C(string.Empty), null);
        }

        /// <summary>
        /// Adds an executable report to a report hierarchie.
        /// </summary>
        /// <param name="reportId">The unique id of the report. The reportId is used to generate the report.</param>
        /// <param name="reportDocument">The report document to generate the report.</param>
        /// <param name="parent">The parent group, if null the report is added as root level report.</param>
        /// <param name="labelToken">The token of the label that describes the report.</param>  
        /// <param name="containsOnlineData">Specifies if the report uses online data from device.</param>
        /// <param name="descriptionToken">The token of the description that describes report.</param>
        protected void AddExecutableReport(int reportId, IReportDocument reportDocument, ReportGroup parent, ResourceToken labelToken, bool containsOnlineData, ResourceToken descriptionToken)
        {
            this.AddExecutableReport(reportId, reportDocument, parent, labelToken, containsOnlineData, descriptionToken, null);
        }

        /// <summary>
        /// Adds an executable report to a report hierarchie.
        /// </summary>
        /// <param name="reportId">The unique id of the report. The reportId is used to generate the report.</param>
        /// <param name="reportDocument">The report document to generate the report.</param>
        /// <param name="parent">The parent group, if null the report is added as root level report.</param>
        /// <param name="labelToken">The token of the label that describes the report.</param>  
        /// <param name="containsOnlineData">Specifies if the report uses online data from device.</param>
        /// <param name="descriptionToken">The token of the description that describes report.</param>
        /// <param name="linkedFunctionId">Id of the function that is linked to the report.</param>
        protected void AddExecutableReport(int reportId, IReportDocument reportDocument, ReportGroup parent, ResourceToken labelToken, bool containsOnlineData, ResourceToken descriptionToken, int? linkedFunctionId)
        {
            this.AddExecutableReport(reportId, reportDocument, parent, labelToken, containsOnlineData, descriptionToken, linkedFunctionId, null);
        }

        /// <summary>
        /// Adds an executable report to a report hierarchie.
        /// </summary>
        /// <param name="reportId">The unique id of the report. The reportId is used to generate the report.</param>
        /// <param name="reportDocument">The report document to generate the report.</param>
        /// <param name="parent">The parent group, if null the report is added as root level report.</param>
        /// <param name="labelToken">The token of the label that describes the report.</param>  
        /// <param name="containsOnlineData">Specifies if the report uses online data from device.</param>
        /// <param name="descriptionToken">The token of the description that describes report.</param>
        /// <param name="linkedFunctionId">Id of the function that is linked to the report.</param>
        /// <param name="applicationId">The application Id that is linked to the report.</param>
        protected void AddExecutableReport(int reportId, IReportDocument reportDocument, ReportGroup parent, ResourceToken labelToken, bool containsOnlineData, ResourceToken descriptionToken, int? linkedFunctionId, Cynorix.Dtm.Functions.ApplicationId? applicationId)
        {
            // Report ids must be unique within the component, because GenerateReport finds the
            // document by id alone.
            if (this._reportDocuments.ContainsKey(reportId))
            {
                throw new ApplicationException(String.Format(CultureInfo.InvariantCulture, "A report with id {0} already exists.", reportId));
            }

            string label = DeviceModel.TranslateToken(labelToken);

            // The group fallback label is reused for reports whose label translates to empty text.
            if (string.IsNullOrEmpty(label))
            {
                label = DefaultGroupLabel;
            }

            var report = new ExecutableReport
            {
                ReportId = reportId,
                Label = label,
                ContainsOnlineData = containsOnlineData,
                Description = descriptionToken != null ? DeviceModel.TranslateToken(descriptionToken) : null,
                LinkedFunctionId = linkedFunctionId,
                ApplicationId = applicationId
            };

            if (parent != null)
            {
                parent.ReportItems.Add(report);
            }
            else
            {
                _reportInfo.AvailableReports.Add(report);
            }

            // The document is registered only after the report item has been added to the
            // hierarchy, so a failure while building the item leaves no orphan document.
            _reportDocuments[reportId] = reportDocument;
        }

        /// <summary>
        /// Generates the report represented by the report id.
        /// </summary>
        /// <param name="operation">The operation that is running the report generation.</param>
        /// <param name="reportId">The id of the report to be generated.</param>
        /// <param name="directoryPath">The directory where the report will be generated.</param>
        /// <param name="cancel">Allows to check for cancellation and handles the cancelling.</param>
        /// <param name="progress">The callback that is invoked to let the user interface render the current progress.</param>
        /// <param name="asyncState">The callee defined object that is passed information back to the callback.</param>
        protected virtual void GenerateReport(ManualDtmOperation<string> operation, int reportId, Uri directoryPath, DtmOperationCancellationToken cancel, ProgressCallback progress, object asyncState)
        {
            string fileName = null;

            try
            {
                // Progress jumps from 0 to 100 with no steps in between, because the document is
                // produced in a single call.
                progress(new ProgressInfo(0), asyncState);

                IReportDocument report = this.GetReportDocument(reportId);

                // An unknown report id writes no file; the operation then completes with a null
                // file name and no error.
                if (report != null)
                {
                    fileName = report.FileName;
                    // WriteAllText replaces any existing file with the same name in the target
                    // folder.
                    System.IO.File.WriteAllText(System.IO.Path.Combine(directoryPath.LocalPath, fileName), report.GetContent());

                    // Cancellation is checked once, after writing. A cancelled run removes the
                    // file it wrote, so no partial report is left behind.
                    if (cancel.IsCancellationRequested)
                    {
                        System.IO.File.Delete(System.IO.Path.Combine(directoryPath.LocalPath, fileName));
                        cancel.ThrowIfCancellationRequested();
                    }
                }

                progress(new ProgressInfo(100), asyncState);
            }
            catch (Exception e)
            {
                // The exception, including the one thrown on cancellation, is handed to the
                // operation so that EndGenerateReport rethrows it.
                operation.SetException(e);
                return;
            }

            // SetResult is called only when no exception was set, also for a null file name.
            operation.SetResult(fileName);
        }

        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        protected ResourceToken T(string token)
        {
            // Creates a token with an empty module; the two-argument overload takes an explicit
            // module.
            return new ResourceToken("", token);
        }

        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown id; GenerateReport treats null as
        /// "nothing to write".
        /// </summary>
        private IReportDocument GetReportDocument(int reportId)
        {
            if (_reportDocuments.ContainsKey(reportId) == false)
            {
                return null;
            }

            return _reportDocuments[reportId];
        }
    }
}
