/*
 * Generates two parameter reports for the device as XHTML files, one from the offline dataset and
 * one from the online dataset. GenerateReportAsync first extracts a terminal-connection image into
 * the target directory. It then fills a StringBuilder with the report chosen by id, writes it to a
 * file with a random name, and returns that file name. For the online report it first refreshes
 * the online dataset from the device over a short-lived internal connection, and announces the
 * changed parameters through the event aggregator. If the connection state rules out a refresh, or
 * the refresh fails, the report holds only a message framed by header and footer.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModelInterfaces.Reporting
{
    using static Shared.Definitions.GuiModel;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Common.BusinessLogic.Communication;
    using Common.BusinessLogic.Model;
    using Common.BusinessLogic.ParameterExposure;
    using Common.TapApm.TapDeviceModel;
    using Fdt;
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm.Reporting;
    using Fdt.Exceptions;
    using SydaRio.DtmManager.Parameter.Model;
    using SydaRio.DtmManager.ParameterExposure;
    using Common.Resources;
    using System;
    using System.Reflection;
    using ApplicationId = Cynorix.Dtm.Functions.ApplicationId;

    internal class GwtReporting : IReportingAsync
    {
        /// <summary>
        /// Each report id is also cast to the report's ApplicationId and used as its
        /// LinkedFunctionId in GenerateReportInfo.
        /// </summary>
        private const int OfflineParametersReportId = 8;

        private const int OnlineParametersReportId = 10;

        // no update of online dataset necessary per communication because it is an autonomous device
        // and internal/device communication are mutually exclusive.
        private readonly IDeviceCommunicationAsync _deviceCommunication;

        // in order to handle different reports independent from acquired communication interface,
        // we create another communication to V-IO GW here.
        private readonly IInternalModbusCommunication _internalCommunication;

        private readonly IEventAggregator _eventAggregator;

        private readonly OnlineParameterModel _onlineDataset;

        private readonly OfflineParameterModel _offlineDataset;

        /// <summary>
        /// Built once per instance by the static GenerateReportInfo, so the list always holds
        /// exactly the offline and online entries.
        /// </summary>
        public ReportInfo Reports { get; } = GenerateReportInfo();

        public GwtReporting(IDeviceCommunicationAsync deviceCommunication, IInternalModbusCommunication internalCommunication, IEventAggregator eventAggregator, OnlineParameterModel onlineDataset, OfflineParameterModel offlineDataset)
        {
            _deviceCommunication = deviceCommunication;
            _internalCommunication = internalCommunication;
            _eventAggregator = eventAggregator;
            _onlineDataset = onlineDataset;
            _offlineDataset = offlineDataset;
        }

        public async Task<string> GenerateReportAsync(int reportId, Uri directoryPath, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // Runs before the id is checked, so an unknown id still extracts the image and only
            // then throws.
            await GenerateTerminalConnectionsAsync(directoryPath.LocalPath).ConfigureAwait(false);

            var stringBuilder = new StringBuilder();

            if (reportId == OfflineParametersReportId)
            {
                GenerateOfflineParametersReport(stringBuilder);
            }
            else if (reportId == OnlineParametersReportId)
            {
                // The cast exposes CommunicationState. The device is read only when this
                // connection is Stopped; in any other state no device access happens.
                var state = ((IInternalCommunicationAsync<ModbusTransactionRequest, ModbusTransactionResponse>)_internalCommunication).CommunicationState;

                if (state != CommunicationState.Stopped)
                {
                    ReportGenerationHelpers.WriteHeader(stringBuilder, UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel);

                    stringBuilder.AppendLine(UserMessages.OnlineReport_NotAvailable_Message);
                    ReportGenerationHelpers.WriteFooter(stringBuilder);
                }
                else
                {
                    try
                    {
                        await RefreshOnlineDatasetAsync().ConfigureAwait(false);

                        GenerateOnlineParametersReport(stringBuilder);
                    }
                    catch (FdtCommunicationErrorException)
                    {
                        // Discards anything already appended before the failure, so the file holds
                        // only the failure message and not a partial report.
                        stringBuilder.Clear();
                        ReportGenerationHelpers.WriteHeader(stringBuilder, UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel);

                        stringBuilder.AppendLine(UserMessages.OnlineReport_CommunicationFailed_Message);
                        ReportGenerationHelpers.WriteFooter(stringBuilder);
                    }
                }
            }
            else
            {
                // Thrown after the image was extracted but before any report file is created.
                throw new FdtOperationFailedException("Unknown report id.");
            }

            // The "N" format gives 32 hex digits without hyphens, so each call creates a new file
            // rather than overwriting an earlier report.
            var filename = $"report_{Guid.NewGuid().ToString("N")}.xhtml";
            var filePath = Path.Combine(directoryPath.LocalPath, filename);

            // The false argument makes the writer overwrite rather than append; with a fresh name
            // the file is always new anyway.
            using (var writer = new StreamWriter(filePath, false))
            {
                await writer.WriteAsync(stringBuilder.ToString()).ConfigureAwait(false);
            }

            // Only the bare file name is returned; the caller combines it with directoryPath.
            return filename;
        }

        private static Task GenerateTerminalConnectionsAsync(string reportDirectory)
        {
            // The image goes into an "image" subfolder of the report directory, under a fixed file
            // name.
            var targetFile = Path.Combine(reportDirectory, "image", "Act20cGwt100TerminalConnection.png");
            return ReportGenerationHelpers.ExtractFileResourceAsync(Assembly.GetExecutingAssembly(), "GWT_TerminalConnections", targetFile);
        }

        private static ReportInfo GenerateReportInfo()
        {
            var offlineReport = new ExecutableReport(UserInterfaceLabels.Reporting_OfflineParameters_ReportLabel, false, OfflineParametersReportId)
            {
                ApplicationId = (ApplicationId)OfflineParametersReportId,
                LinkedFunctionId = OfflineParametersReportId,
            };

            var onlineReport = new ExecutableReport(UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel, true, OnlineParametersReportId)
            {
                ApplicationId = (ApplicationId)OnlineParametersReportId,
                LinkedFunctionId = OnlineParametersReportId,
            };

            return new ReportInfo {AvailableReports = new FdtList<ReportItem> {offlineReport, onlineReport}};
        }

        private async Task RefreshOnlineDatasetAsync()
        {
            try
            {
                // The handle is disposed when the using block ends, after the changed parameters
                // have been announced.
                using (var connectionHandle = await _internalCommunication.OpenShortTimeConnectionAsync(CancellationToken.None, "Reporting").ConfigureAwait(false))
                {
                    // Only the parameter ids that OnlineParameterizeScreen contains are refreshed,
                    // which is the same screen that lays out the online report.
                    var modifiedParameters = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connectionHandle, OnlineParameterizeScreen.GetContainedParameterIds()).ConfigureAwait(false);

                    // Tagging the changes with DataSource.Device tells listeners that these values
                    // came from the device.
                    _eventAggregator.OnParameterChanged(modifiedParameters, DataSource.Device);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including errors from opening the connection, becomes
                // FdtCommunicationErrorException, which GenerateReportAsync turns into the
                // communication-failed message.
                throw new FdtCommunicationErrorException("Failed to refresh device data set for online report.", ex);
            }
        }

        private void GenerateOnlineParametersReport(StringBuilder stringBuilder)
        {
            // Online and offline reports use the same writer and differ only in the dataset and
            // the screen they pass.
            var parameterReport = new GwtParameterReport(stringBuilder, _onlineDataset.ParameterAccess);
            parameterReport.WriteParameterReport(UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel, OnlineParameterizeScreen);
        }

        private void GenerateOfflineParametersReport(StringBuilder stringBuilder)
        {
            var parameterReport = new GwtParameterReport(stringBuilder, _offlineDataset.ParameterAccess);
            parameterReport.WriteParameterReport(UserInterfaceLabels.Reporting_OfflineParameters_ReportLabel, OfflineParameterizeScreen);
        }
    }
}
