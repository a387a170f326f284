/*
 * Provides the DTM's single report, a CBX configuration summary written as an XHTML file. The
 * report list is built once per instance and links report id 3 to the Configuration user interface
 * function. GenerateReport is the hook that ReportingBase runs as an asynchronous DTM operation:
 * it creates a uniquely named file in the requested directory and fills it with the configured or
 * detected COM port, the child DTM product names and the current Windows user. The method returns
 * the file name, which is relative to that directory.
 */
namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using Fdt;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Reporting;
    using SydaRio.DtmManager.FdtIntegration;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using SydaRio.DtmManager.ParameterExposure;
    using Telsarel.CBX200.Dtm.Shared;
    using System;
    using System.IO;
    using System.Linq;
    using ApplicationId = Cynorix.Dtm.Functions.ApplicationId;

    /// <summary>
    /// Implements reporting for this DTM.
    /// </summary>
    public class CbxReporting : ReportingBase
    {
        /// <summary>
        /// This id must match both the id given to the report item in CreateReportInfo and the
        /// check in GenerateReport; any other id is rejected.
        /// </summary>
        private const int ConfigurationReportId = 3;

        private readonly DeviceModel _deviceModel;
        /// <summary>
        /// Built once when the instance is created, so every call to Reports returns the same
        /// ReportInfo object.
        /// </summary>
        private readonly ReportInfo _reports = CreateReportInfo();

        /// <summary>
        /// Instantiates a new instance of the CbxReporting class.
        /// </summary>
        /// <param name="deviceModel">Device model instance.</param>
        public CbxReporting(DeviceModel deviceModel) 
            : base(deviceModel.DtmComponent)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Gets the collection of available reports.
        /// </summary>
        public override ReportInfo Reports
        {
            get { return _reports; }
        }


        /// <summary>
        /// Generate selected report identified by the report identifier.
        /// </summary>
        /// <param name="reportId">Report identifier.</param>
        /// <param name="directoryPath">An <see cref="Uri"/> containing the directory path to the location where the report should be created.</param>
        /// <param name="operationContext">DTM operation context.</param>
        /// <param name="cancellationToken">Cancellation token for the long-running operation.</param>
        /// <param name="progressCallback">A method to be called when progress is made.</param>
        /// <returns>File name of the generated report file.</returns>
        protected override string GenerateReport(int reportId, Uri directoryPath, Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationContext operationContext, DtmOperationCancellationToken cancellationToken, ProgressCallback progressCallback)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a fresh file
            // name and never overwrites an earlier report.
            string file = string.Format("report_{0}.xhtml", Guid.NewGuid().ToString("N"));
            // The using block disposes the writer even when an unknown id throws, so the exception
            // reaches the caller of the DTM operation.
            using (StreamWriter st = new StreamWriter(Path.Combine(directoryPath.LocalPath, file), false))
            {
                if (reportId == ConfigurationReportId)
                {
                    GenerateConfigurationParametersReport(st);
                }
                else
                {
                    throw new FdtOperationFailedException("Unknown report id.");
                }
            }

            return file;
        }


        /// <summary>
        /// Creates default report info object.
        /// </summary>
        private static ReportInfo CreateReportInfo()
        {
            // The report is linked to the Configuration UI function, the same function id that
            // UserInterfaceConnector maps to ConfigurationUiMessageHandler.
            var report = new Cynorix.Dtm.Reporting.ExecutableReport("CBX Configuration Details", false, ConfigurationReportId)
            {
                ApplicationId = ApplicationId.HW_CUSTOM,
                LinkedFunctionId = (int)UiFunction.Configuration
            };

            return new ReportInfo() { AvailableReports = new FdtList<ReportItem>() { report } };
        }


        /// <summary>
        /// Writes the sections in a fixed order between the shared header and footer: COM port,
        /// child DTMs, then the active user. Values are inserted into the paragraph format without
        /// further processing.
        /// </summary>
        private void GenerateConfigurationParametersReport(TextWriter textWriter)
        {
            ReportGenerationHelpers.WriteHeader(textWriter, "CBX200 Report");

            var headlineFormatString = "<br/><strong>{0}</strong><br/>";
            var textFormatString = "<p>{0}</p>";

            //CBX Configuration Details
            //CBX Connection
            textWriter.WriteLine(headlineFormatString, CBX200TextResources.ComPortConfigured);
            // With a configured port present, the stored COMPortNumber parameter is reported.
            // Without one, the code falls back to the ports found on the machine.
            if (_deviceModel.SerialPortAccessor.GetConfiguredSerialPort() != null)
            {
                textWriter.WriteLine(
                    textFormatString,
                    ((OfflineValueParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber")).GetValue().ToString());
            }
            else
            {
                var availableComPorts = _deviceModel.SerialPortAccessor.FindAvailableComPorts().ToList();
                var parameter = (OfflineValueParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber");

                if (availableComPorts.Count > 0)
                {
                    // The stored value is compared by object equality, so it matches only when an
                    // available entry has the same type and value. Example: if the stored port is
                    // not in the list, the first available entry is reported instead of the stored
                    // one.
                    if (availableComPorts.Contains<object>(parameter.GetValue()))
                    {
                        textWriter.WriteLine(
                            textFormatString,
                            ((OfflineValueParameter)_deviceModel.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber")).GetValue().ToString());
                    }
                    else
                    {
                        textWriter.WriteLine(textFormatString, availableComPorts[0]);
                    }
                }
                else
                {
                    textWriter.WriteLine(textFormatString, CBX200TextResources.NoCbx200ConnectedMessage);
                }
            }

            //Child Components
            textWriter.WriteLine(headlineFormatString, CBX200TextResources.ChildList);
            WriteChildDetails(textWriter);

            //Active User
            textWriter.WriteLine(headlineFormatString, CBX200TextResources.UserInfo);
            // Reports the domain and user name of the account the process runs under, not a user
            // of the device.
            textWriter.WriteLine(textFormatString, Environment.UserDomainName + "\\" + Environment.UserName);

            ReportGenerationHelpers.WriteFooter(textWriter);
        }


        private void WriteChildDetails(TextWriter textWriter)
        {
            var textFormatString = "<p>{0}</p>";
            // The child list is enumerated twice, once to test for any children and once to write
            // one paragraph per product name.
            if (_deviceModel.ChildList.GetChildDtmInfos().Any())
            {
                foreach (var cdtm in _deviceModel.ChildList.GetChildDtmInfos())
                {
                    textWriter.WriteLine(textFormatString, cdtm.ProductName);
                }
            }
            else
            {
                textWriter.WriteLine(textFormatString, CBX200TextResources.NoChildDtms);
            }
        }
    }
}
