using System;
using System.Linq;
using Fdt;
using ApplicationId = Cynorix.Dtm.Functions.ApplicationId;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Reporting;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure.Reporting;
using DtmOperationExecutionType = Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Provides methods for generating various report artefacts for the DTM.
    /// </summary>
    public class Reporting : SydaRio.DtmManager.ParameterExposure.Reporting.ReportingBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="deviceModel"></param>
        public Reporting(DeviceModelBase deviceModel) :
            base(deviceModel, DtmOperationExecutionType.Synchronous)
        {
        }

        /// <summary>
        /// Created the Report Info.
        /// </summary>
        protected override void InitializeReportInfo()
        {
            // Offline report is registered before the online one; both are built once when report
            // info is initialised.
            CreateOfflineParameterReport();
            CreateOnlineParameterReport();
        }

        /// <summary>
        /// Create a report document which documents the value of offline parameters (and no online parameters).
        /// </summary>
        private void CreateOfflineParameterReport()
        {
            // The report reads from a working copy, so values shown are a snapshot taken here, not
            // the live offline data set.
            ParameterReport currentValuesReport = new ParameterReport(
                "OfflineParameters.html",
                C("Offline Parameters"),
                DeviceModel.OfflineDataset.CreateWorkingCopy(),
                DeviceModel);

            // One column each for the label, value and unit property of the parameters.
            currentValuesReport.AddColumn(PropertyIds.Label, C("Parameter"));
            currentValuesReport.AddColumn(PropertyIds.Value, C("Value"));
            currentValuesReport.AddColumn(PropertyIds.Unit, C("Unit"));

            //do not show parameters without a label in the report
            foreach (var parameter in DeviceModel.OfflineDataset.ParameterAccess.AllParameters.Where(
                p => !string.IsNullOrEmpty(((SydaRio.DtmManager.Parameter.Types.Offline.OfflineParameter)p).Label.ConstantValue)))
            {
                // The cast to OfflineParameter in the filter throws if the data set ever holds a
                // parameter of another type.
                currentValuesReport.AddParameter(parameter.Id);
            }

            // Report id 5 and order 5; false marks this report as not needing a device connection,
            // paired with the device configuration application.
            AddExecutableReport(
                5,
                currentValuesReport,
                null,  // No report group
                C("Offline Parameters"),
                false,
                C("Lists the Offline parameters of the DTM."),
                5,
                ApplicationId.DeviceConfiguration);
        }

        /// <summary>
        /// Create a report document which documents the value of Online parameters (and no Offline parameters).
        /// </summary>
        private void CreateOnlineParameterReport()
        {
            // Snapshot of the online data set, so later device reads do not change an already
            // built report.
            ParameterReport currentValuesReport = new ParameterReport(
                "OnlineParameters.html",
                C("Online Parameters"),
                DeviceModel.OnlineDataset.CreateWorkingCopy(),
                DeviceModel);

            // Same column layout as the offline report so the two documents line up.
            currentValuesReport.AddColumn(PropertyIds.Label, C("Parameter"));
            currentValuesReport.AddColumn(PropertyIds.Value, C("Value"));
            currentValuesReport.AddColumn(PropertyIds.Unit, C("Unit"));

            //do not show parameters without a label in the report
            foreach (var parameter in DeviceModel.OnlineDataset.ParameterAccess.AllParameters.Where(
                p => !string.IsNullOrEmpty(((SydaRio.DtmManager.Parameter.Types.Online.OnlineParameter)p).Label.ConstantValue)))
            {
                // Only parameters whose constant label is non-empty are listed; the cast to
                // OnlineParameter throws for any other parameter type.
                currentValuesReport.AddParameter(parameter.Id);
            }

            // Report id 6; true marks this report as online, and it is shown under the diagnostics
            // application.
            AddExecutableReport(
                6,
                currentValuesReport,
                null,  // No report group
                C("Online Parameters"),
                true,
                C("Lists the Online parameters of the DTM."),
                6,
                ApplicationId.Diagnostics);
        }

    }
}
