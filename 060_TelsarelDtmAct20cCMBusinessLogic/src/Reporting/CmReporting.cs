/*
 * Produces the offline and online parameter reports as XHTML files in a directory given by the
 * caller. GenerateReportAsync first extracts the terminal connection image, then fills a
 * StringBuilder through CmParameterReport from the offline or the online model. The online report
 * is built only after the online model has been refreshed from the device over a short-lived
 * connection. It falls back to a message page when communication is not running or the refresh
 * fails. The text is written to a uniquely named file, and only that file name is returned.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm.Reporting;
using ApplicationId = Cynorix.Dtm.Functions.ApplicationId;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Reporting
{
	/// <summary>
	/// Dtm reporting class for common ACT20C modules.
	/// </summary>
	public sealed class CmReporting : IReportingAsync
	{
		/// <summary>
		/// Each report id also serves as the report's application id and linked function id in
		/// CreateReportInfo, and it selects the branch in GenerateReportAsync.
		/// </summary>
		private const int OfflineReportId = 8;
		private const int OnlineReportId = 10;

		private readonly IDeviceCommunicationAsync _deviceCommunication;
		private readonly IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> _internalCommunication;
		private readonly IEventAggregator _eventAggregator;
		private readonly SydaRio.DtmManager.Parameter.Model.OnlineParameterModel _onlineDataset;
		private readonly SydaRio.DtmManager.Parameter.Model.OfflineParameterModel _offlineDataset;

		private readonly Guid _activeDeviceType;

		/// <summary>
		/// Built once per instance and lists exactly the offline and the online report.
		/// </summary>
		public ReportInfo Reports { get; } = CreateReportInfo();

		public CmReporting(
			IDeviceCommunicationAsync deviceCommunication,
			IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> internalCommunication,
			IEventAggregator eventAggregator,
			SydaRio.DtmManager.Parameter.Model.OnlineParameterModel onlineDataset,
			SydaRio.DtmManager.Parameter.Model.OfflineParameterModel offlineDataset,
			Guid activeDeviceType)
		{
			_deviceCommunication = deviceCommunication;
			_internalCommunication = internalCommunication;
			_eventAggregator = eventAggregator;
			_onlineDataset = onlineDataset;
			_offlineDataset = offlineDataset;
			_activeDeviceType = activeDeviceType;
		}

		public async Task<string> GenerateReportAsync(int reportId, Uri directoryPath,
			IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
		{
			// The image is extracted before the report id is checked, so it is written even when
			// an unknown id then throws.
			await GenerateTerminalConnectionsAsync(directoryPath.LocalPath).ConfigureAwait(false);

			var reportContent = new StringBuilder();

			if (reportId == OfflineReportId)
			{
				GenerateOfflineParametersReport(reportContent);
			}
			else if (reportId == OnlineReportId)
			{
				// Without a running connection no device read is attempted, and the page holds
				// only the not-available message between the header and the footer.
				if (_internalCommunication.CommunicationState != CommunicationState.Running)
				{
					ReportGenerationHelpers.WriteHeader(reportContent, UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel);
					reportContent.AppendLine(UserMessages.OnlineReport_NotAvailable_Message);
					ReportGenerationHelpers.WriteFooter(reportContent);
				}
				else
				{
					try
					{
						await RefreshOnlineDatasetAsync().ConfigureAwait(false);
						GenerateOnlineParametersReport(reportContent);
					}
					catch (FdtCommunicationErrorException)
					{
						// Clearing drops anything already appended before the failure, so the page
						// holds only the failure message.
						reportContent.Clear();
						ReportGenerationHelpers.WriteHeader(reportContent,
							UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel);
						reportContent.AppendLine(UserMessages.OnlineReport_CommunicationFailed_Message);
						ReportGenerationHelpers.WriteFooter(reportContent);
					}
				}
			}
			else
			{
				throw new FdtOperationFailedException("Unknown report id.");
			}

			// The "N" format gives 32 hex digits without hyphens, so in practice each call writes
			// a new file instead of replacing an earlier report.
			string filename = $"report_{Guid.NewGuid().ToString("N")}.xhtml";
			string fullFilename = Path.Combine(directoryPath.LocalPath, filename);

			using (var report = new StreamWriter(fullFilename, false))
			{
				await report.WriteAsync(reportContent.ToString()).ConfigureAwait(false);
			}

			// The name returned is relative to directoryPath, not a full path.
			return filename;
		}

		private static ReportInfo CreateReportInfo()
		{
			var reportInfo = new ReportInfo();
			var offlineReport = new ExecutableReport(
				UserInterfaceLabels.Reporting_OfflineParameters_ReportLabel,
				false,
				OfflineReportId);
			offlineReport.ApplicationId = (ApplicationId)OfflineReportId;
			offlineReport.LinkedFunctionId = OfflineReportId;

			var onlineReport = new ExecutableReport(
				UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel,
				true,
				OnlineReportId);
			onlineReport.ApplicationId = (ApplicationId)OnlineReportId;
			onlineReport.LinkedFunctionId = OnlineReportId;

			reportInfo.AvailableReports = new FdtList<ReportItem> {offlineReport, onlineReport};
			return reportInfo;
		}

		private Task GenerateTerminalConnectionsAsync(string reportDirectory)
		{
			string imageFilename = Path.Combine(reportDirectory, "image", "TerminalConnections.png");

			// The CML10 device type gets its own image resource, and every other type uses the CMT
			// one. Both are written under the file name that CmParameterReport links to.
			string assemblyResourceName = _activeDeviceType == Constants.Cml10DeviceTypeId ? "ACT20_CML_TerminalConnections" : "CMT_TerminalConnections";
			return ReportGenerationHelpers.ExtractFileResourceAsync(
				Assembly.GetExecutingAssembly(),
				assemblyResourceName,
				imageFilename);
		}

		
		private async Task RefreshOnlineDatasetAsync()
		{
			try
			{
				// The connection handle is disposed once the refresh and the change notification
				// have finished.
				using (var connectionHandle = await _internalCommunication.OpenShortTimeConnectionAsync(CancellationToken.None, "Reporting").ConfigureAwait(false))
				{
					// Only the parameters on the online parameterize screen are read, which is the
					// same screen the online report then writes.
					var refreshedData = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(connectionHandle, ScreenDefinitions.OnlineParameterizeScreen.GetContainedParameterIds()).ConfigureAwait(false);
					// The refreshed values are published through the event aggregator as online
					// data before the report is generated.
					_eventAggregator.OnParameterChanged(refreshedData, DataSource.Online, false, true, true);
				}
			}
			catch (Exception e)
			{
				// Any exception is rewrapped as FdtCommunicationErrorException, so the catch in
				// GenerateReportAsync turns every refresh failure into the failure page.
				throw new FdtCommunicationErrorException("Failed to refresh device data set for online report.", e);
			}
		}

		private void GenerateOnlineParametersReport(StringBuilder stringBuilder)
		{
			var parameterReport = new CmParameterReport(stringBuilder, _onlineDataset.ParameterAccess);

			parameterReport.WriteParameterReport(UserInterfaceLabels.Reporting_OnlineParameters_ReportLabel, ScreenDefinitions.OnlineParameterizeScreen);
		}

		private void GenerateOfflineParametersReport(StringBuilder stringBuilder)
		{
			var parameterReport = new CmParameterReport(stringBuilder, _offlineDataset.ParameterAccess);
			parameterReport.WriteParameterReport(UserInterfaceLabels.Reporting_OfflineParameters_ReportLabel, ScreenDefinitions.OfflineParameterizeScreen);
		}
	}
}
