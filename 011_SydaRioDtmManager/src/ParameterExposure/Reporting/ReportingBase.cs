/*
 * Base for a device's report provider. It keeps a tree of report groups and executable reports,
 * maps each report ID to the document that produces it, and writes a chosen report to disk as an
 * asynchronous DTM operation. Derived classes fill the tree in InitializeReportInfo through
 * AddReportGroup and AddExecutableReport. BeginGenerateReport starts an operation that runs
 * GenerateReport. The caller passes the returned IAsyncResult to EndGenerateReport for the file
 * name, or to CancelGenerateReport to stop it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Fdt;
using Fdt.Threading.Specialized;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Tokens;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Reporting;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.ParameterExposure.Reporting
{
    public abstract class ReportingBase : IReporting
    {
        /// <summary>
        /// Called from the base constructor, before any derived constructor body runs, so overrides
        /// can rely only on the fields the base has already set.
        /// </summary>
        protected abstract void InitializeReportInfo();

        protected ReportingBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;

            // The list and dictionary must exist before InitializeReportInfo runs, because it adds
            // to both.
            _reportInfo = new ReportInfo { AvailableReports = new FdtList<ReportItem>() };
            _reportDocuments = new Dictionary<int, IReportDocument>();

            InitializeReportInfo();
        }

        #region IReporting methods.

        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The lambda captures the caller's arguments. The operation passes itself in as
            // context, so GenerateReport can set its result or exception.
            ManualDtmOperation<string> operation = new ManualDtmOperation<string>(
                "GenerateReport",
                (context, cancel) =>
                    GenerateReport(context, reportId, directoryPath, cancel, progress, asyncState),
                callback,
                asyncState);

            _deviceModel.DtmComponent.DtmOperation.Start(operation, _operationExecutionType);

            // The operation itself is the IAsyncResult that the caller hands back to Cancel or
            // End.
            return operation;
        }

        /// <summary>
        /// Cancels the asynchronous generation of a report.
        /// </summary>
        /// <param name="asyncResult">The result of the operation.</param>
        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            ManualDtmOperation<string> operation = asyncResult as ManualDtmOperation<string>;
            // Any other IAsyncResult, or null, fails the type test and raises ArgumentException.
            if (!(asyncResult is ManualDtmOperation<string>))
            {
                throw new ArgumentException("Could not interpret the asynchronous result.", "asyncResult");
            }

            operation.Cancel();
        }

        /// <summary>
        /// Ends the asynchronous generation of a report.
        /// </summary>
        /// <param name="asyncResult">The result of the operation.</param>
        /// <returns>The filename of the generated report.</returns>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            ManualDtmOperation<string> operation = asyncResult as ManualDtmOperation<string>;
            // Same type test as in cancellation: a foreign or null result raises ArgumentException
            // before GetResult is reached.
            if (!(asyncResult is ManualDtmOperation<string>))
            {
                throw new ArgumentException("Could not interpret the asynchronous result.", "asyncResult");
            }

            return operation.GetResult();
        }

        /// <summary>
        /// Gets the available reports of the DTM.
        /// </summary>
        public ReportInfo Reports
        {
            get { return _reportInfo; }
        }

        #endregion

        #region Protected members

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// A null parent places the group at the top level. The label is translated once here, so
        /// it stays in the culture that was active at registration.
        /// </summary>
        protected ReportGroup AddReportGroup(ReportGroup parent, ResourceToken label)
        {
            ReportGroup group = new ReportGroup
            {
                Label = DeviceModel.TranslateToken(label),
                ReportItems = new FdtList<ReportItem>()
            };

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

        protected void AddExecutableReport(
            int reportId,
            IReportDocument reportDocument,
            ReportGroup parent,
            ResourceToken label,
            bool containsOnlineData,
            ResourceToken description,
            int? linkedFunctionId,
            ApplicationId? applicationId)
        {
            // Checked before anything is added, so a duplicate ID throws and leaves both the tree
            // and the document map unchanged.
            if (_reportDocuments.ContainsKey(reportId))
            {
                throw new ApplicationException(string.Format(CultureInfo.InvariantCulture, "A report with id {0} already exists.", reportId));
            }

            // The description is translated only when one is given; otherwise it stays null. The
            // label, like group labels, is translated at registration time.
            ExecutableReport report = new ExecutableReport
            {
                ReportId = reportId,
                Label = DeviceModel.TranslateToken(label),
                ContainsOnlineData = containsOnlineData,
                Description = description != null ? DeviceModel.TranslateToken(description) : null,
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

            // The same document instance serves every later generation of this report ID.
            _reportDocuments[reportId] = reportDocument;
        }

        /// <summary>
        /// Any exception, including one from the progress callback or from file access, is handed
        /// to the operation rather than thrown to the caller.
        /// </summary>
        protected virtual void GenerateReport(
            ManualDtmOperation<string> operation,
            int reportId,
            Uri directoryPath,
            DtmOperationCancellationToken cancel,
            ProgressCallback progress,
            object asyncState)
        {
            string filename = null;
            try
            {
                progress(new ProgressInfo(0), asyncState);

                IReportDocument reportDocument = GetReportDocument(reportId);
                // An unknown report ID writes nothing. Progress still reaches 100 and the result
                // is a null file name.
                if (reportDocument != null)
                {
                    filename = reportDocument.FileName;

                    // WriteAllText creates or overwrites the file, named by the document, inside
                    // the target directory.
                    File.WriteAllText(Path.Combine(directoryPath.LocalPath, filename), reportDocument.GetContent());

                    // Cancellation is only checked after the file is written. A request at that
                    // point deletes the file and throws, so the catch block records the
                    // cancellation as the operation's exception.
                    if (cancel.IsCancellationRequested)
                    {
                        // Report is not any more required.
                        File.Delete(Path.Combine(directoryPath.LocalPath, filename));
                        cancel.ThrowIfCancellationRequested();
                    }
                }

                progress(new ProgressInfo(100), asyncState);
            }
            catch (Exception e)
            {
                operation.SetException(e);
                return;
            }

            // This runs only when no exception was set in the catch block.
            operation.SetResult(filename);
        }

        #region Resource tokens

        /// <summary>
        /// Builds a token from a constant string with the single-argument constructor.
        /// </summary>
        protected ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Uses the two-argument constructor with an empty module name; the overload below takes
        /// the module explicitly.
        /// </summary>
        protected ResourceToken T(string token)
        {
            return new ResourceToken(string.Empty, token);
        }

        protected ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }

        #endregion

        #endregion

        #region Private members

        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly ReportInfo _reportInfo;
        private readonly Dictionary<int, IReportDocument> _reportDocuments;

        /// <summary>
        /// Returns null for an unregistered ID, which GenerateReport treats as nothing to write.
        /// </summary>
        private IReportDocument GetReportDocument(int reportId)
        {
            if (!_reportDocuments.ContainsKey(reportId))
            {
                return null;
            }

            return _reportDocuments[reportId];
        }

        #endregion
    }
}
