/*
 * Works out which reports the device offers, then writes a chosen report as an xhtml file. The
 * constructor adds one entry to Reports for each of the offline-parameters, online-parameters and
 * configuration functions found in the device data model. GenerateReport fills a data instance
 * with values read from the connected device (online) or from the instance data source (offline
 * and configuration). It then keeps only the visible parameters that have a panel name, serializes
 * them to XML and turns that into xhtml with the report XSL template. BeginGenerateReport,
 * EndGenerateReport and CancelGenerateReport run GenerateReport as a background DTM operation.
 */
using Telsarel.Core.DataAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Reporting;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Datatypes.Cbx;
using Telsarel.Core.Properties;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// The reporting component is the part of the frame application that needs to be extended by any derived DTM.
    /// This provides a sample how to generate report.
    /// </summary>
    public class CoreReporting : IReporting
    {
        /// <summary>
        /// Device model that supplies the function list, the data instances, the communication
        /// objects and the DTM operation runner used by every method here.
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        private static readonly ICoreLogger Logger = LogManager<CoreReporting>.GetLogger();

        /// <summary>
        /// One row of the report; its public fields are what Utilities.SerializeToString writes
        /// into the XML that the report template reads.
        /// </summary>
        public class ParameterInfo
        {
            public string Name;
            public CoreDataItem DataItem;
            public string Panel;
            public string ValueDisplay;
            /// <summary>
            /// Holds either a base64 data URI of the parameter's terminal connection image or an
            /// empty string.
            /// </summary>
            public string TerminalConnectionBitmap;
        }

        public CoreReporting(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            // Reports starts empty, and each check below adds an entry only if the data model has
            // that function, so a model without any of the three offers no reports.
            Reports = new ReportInfo { AvailableReports = new FdtList<ReportItem>() };
            if (_coreDeviceModel.CoreData.DataModel.CoreFunctionItems.FirstOrDefault(fi => fi.FunctionId == (int)TelsarelFunction.OfflineParameters) != null)
            {
                // The report id given here is the function id, and GenerateReport later casts it
                // back to TelsarelFunction to choose its branch; the boolean is true only for the
                // online parameters report.
                Reports.AvailableReports.Add(new ExecutableReport(Resources.ReportLabel_OfflineParameters, false, (int)TelsarelFunction.OfflineParameters)
                {
                    ApplicationId = Cynorix.Dtm.Functions.ApplicationId.OfflineParameterReport,
                    LinkedFunctionId = (int)TelsarelFunction.OfflineParameters
                });
            }

            if (_coreDeviceModel.CoreData.DataModel.CoreFunctionItems.FirstOrDefault(fi => fi.FunctionId == (int)TelsarelFunction.OnlineParameters) != null)
            {
                Reports.AvailableReports.Add(new ExecutableReport(Resources.ReportLabel_OnlineParameters, true, (int)TelsarelFunction.OnlineParameters)
                {
                    ApplicationId = Cynorix.Dtm.Functions.ApplicationId.OnlineParameterReport,
                    LinkedFunctionId = (int)TelsarelFunction.OnlineParameters
                });
            }

            if (_coreDeviceModel.CoreData.DataModel.CoreFunctionItems.FirstOrDefault(fi => fi.FunctionId == (int)TelsarelFunction.Configuration) != null)
            {
                Reports.AvailableReports.Add(new ExecutableReport(Resources.ReportLabel_OfflineParameters, false, (int)TelsarelFunction.Configuration)
                {
                    ApplicationId = Cynorix.Dtm.Functions.ApplicationId.ConfigurationReport,
                    LinkedFunctionId = (int)TelsarelFunction.Configuration
                });
            }
        }

        /// <summary>
        /// Generates the report for the given report id.
        /// </summary>
        /// <returns>Returns Xhtml File Name</returns>
        public virtual string GenerateReport(int reportId, Uri directoryPath)
        {
            try
            {
                // Only the random file name is kept and its extension is set to xhtml, for example
                // "k3v2q1ab.x0z" becomes "k3v2q1ab.xhtml"; callers get this bare name back, not
                // the full path.
                var xhtmlFile = Path.ChangeExtension(Path.GetRandomFileName(), "xhtml");
                var xhtmlFilePath = Path.Combine(directoryPath.LocalPath, xhtmlFile);

                // The properties of this instance are filled with the read values and then become
                // the source of the report rows.
                var parameterDataIdAndValues = _coreDeviceModel.CoreData.CreateInstance();

                // Any report id other than the three handled functions falls to the default case
                // and throws.
                switch ((TelsarelFunction)reportId)
                {
                    case TelsarelFunction.OnlineParameters:
                        {
                            try
                            {
                                Logger.Info("Generating online report section.", MethodBase.GetCurrentMethod()?.Name);

                                // Collects the ids of the online parameters; the device read fills
                                // in their values.
                                var onlineData = parameterDataIdAndValues.GetParameterDataIdAndValues(Filter.OnlineData);

                                // With no parent channel, or no connect signal within 10000 ms,
                                // the file holds only a not-connected message and the method
                                // returns early without using the template.
                                if (_coreDeviceModel.DtmComponent.ParentCommunicationChannel == null || !((ICoreDeviceCommunication)_coreDeviceModel.CommunicationController).WaitForConnectSignal(10000))
                                {
                                    File.WriteAllText(xhtmlFilePath, $"<div>{Resources.Reporting_NotConnectedMessage}</div>");
                                    return xhtmlFile;
                                }

                                // Turns the Begin/End device read into a Task and blocks until it
                                // completes; the progress callback passed to Begin does nothing.
                                Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, null, onlineData),
                                    _coreDeviceModel.OnlineOperations.EndReadDataFromDevice).Wait();

                                // Copies each value read onto the data property whose
                                // Property.Name matches the parameter key.
                                onlineData.ParameterDetails.ForEach(a => parameterDataIdAndValues.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value));
                            }
                            catch (Exception e)
                            {
                                // Any failure in the online branch, including the read itself, is
                                // wrapped here and then logged and rethrown by the outer catch.
                                throw new ApplicationException("Error reading online data.", e);
                            }
                            break;
                        }
                    case TelsarelFunction.OfflineParameters:
                        {
                            Logger.Info("Generating offline report section.", MethodBase.GetCurrentMethod()?.Name);

                            // Offline values come from the instance data source, and the call
                            // blocks on Result until the read finishes.
                            var offlineData = new CoreParameterDataIdValue(new Dictionary<string, string>())
                            {
                                ParameterDetails = _coreDeviceModel.InstanceDataSource.ReadData(parameterDataIdAndValues.GetParameterDataIdAndValues(Filter.OfflineData)).Result
                            };

                            offlineData.ParameterDetails.ForEach(a => parameterDataIdAndValues.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value));

                            break;
                        }
                    case TelsarelFunction.Configuration:
                        {
                            Logger.Info("Generating configuration report section.", MethodBase.GetCurrentMethod()?.Name);

                            // The configuration report reads the same offline parameter set as the
                            // offline report.
                            var configData = new CoreParameterDataIdValue(new Dictionary<string, string>())
                            {
                                ParameterDetails = _coreDeviceModel.InstanceDataSource.ReadData(parameterDataIdAndValues.GetParameterDataIdAndValues(Filter.OfflineData)).Result
                            };

                            configData.ParameterDetails.ForEach(a => parameterDataIdAndValues.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value));

                            break;
                        }
                    default:
                        throw new ApplicationException("Invalid report.");
                }

                // Properties are sorted by Order and then filtered: each needs a panel name and a
                // visible data item. For the configuration report it must be available in offline
                // data, and for both other reports it must be available in online data.
                var parameterInfos = parameterDataIdAndValues.CoreDataProperties
                    .OrderBy(p => p.Value.Order)
                    .Where(p => !string.IsNullOrEmpty(p.Value.ParameterPanelName)
                                && ((reportId == (int)TelsarelFunction.Configuration) ? p.Value.AvailableInOfflineData : p.Value.AvailableInOnlineData)
                                && p.Value.DataItem.Visible)
                    .Select(p => new ParameterInfo
                    {
                        Name = p.Key,
                        DataItem = p.Value.DataItem,
                        Panel = p.Value.ParameterPanelName,
                        ValueDisplay = p.Value.ValueDisplay,
                        TerminalConnectionBitmap = p.Value.TerminalConnectionBitmap != null ? "data:image/png;base64," + Convert.ToBase64String(Utilities.BitmapToByteArray(p.Value.TerminalConnectionBitmap)) : string.Empty
                    })
                    .ToList();

                var xml = Utilities.SerializeToString(parameterInfos, "");

                // The template turns the serialized parameter list into the xhtml content, which
                // overwrites the file.
                File.WriteAllText(xhtmlFilePath, Utilities.XslTransform(Resources.ReportTemplate, xml));

                return xhtmlFile;
            }
            catch (Exception e)
            {
                // Logs and rethrows, so EndGenerateReport sees the original exception.
                Logger.Error(e, MethodBase.GetCurrentMethod()?.Name);
                throw;
            }
        }

        #region IReporting Members
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {

            // Runs GenerateReport on a background thread through the DTM operation runner;
            // EndGenerateReport later returns the xhtml file name it produced.
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                (context, token) => GenerateReport(reportId, directoryPath), callback, asyncState, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.Background, "BeginGenerateReport", "BeginGenerateReport");
        }

        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        public ReportInfo Reports { get; }

        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            // Returns the string result of the operation that BeginGenerateReport started.
            return DtmOperation<string>.End(asyncResult);
        }
        #endregion
    }
}
