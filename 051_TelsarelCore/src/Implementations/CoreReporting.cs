/*
 * Offers two XHTML reports on the device parameters and produces them on request. The constructor
 * publishes the report list. BeginGenerateReport runs GenerateReport through the component's
 * DtmOperation, and EndGenerateReport returns its string result, the bare file name.
 * GenerateReport fills a data model instance either from the instance dataset (report 0) or from
 * the connected device (report 1). It then turns the properties that have a panel name into
 * ParameterInfo records, serializes them to XML and renders the file with the ReportTemplate XSL.
 * Errors are logged and rethrown to the caller of GenerateReport.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Reporting;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Properties;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public class CoreReporting : IReporting
    {
        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreReporting(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            // The report ids 0 and 1 given here are the values GenerateReport switches on; a new
            // report needs a matching case there, otherwise generating it fails with "Invalid
            // report."
            Reports = new ReportInfo
            {
                // The first report will be an ExecutableReport (i.e. actually generating an output when executed) for displaying the offline parameters.
                // Reports are defined in the Fdt.Dtm.Reporting namespace. (http://www.fdt-jip.org/spec/html/html/cf1f64df-db48-4781-b4ff-46e9ddfb017d.htm)
                // The Report.LinkedFunctionId links each report to the function with the same FunctionId.
                // Once the report is executed the ApplicationId specified here is used by an FDT container to find a fitting Reporting component to process the output. (e.g. FDT Reporting which renders XHTML)
                // http://www.fdt-jip.org/spec/html/html/2191a20e-0959-4603-8d1d-1690fc865e60.htm
                // http://www.fdt-jip.org/spec/html/html/bc95c298-99ae-41f0-90d5-dc03c943041b.htm
                AvailableReports = new FdtList<ReportItem>
                {
                    // ExecutableReport 1
                    new ExecutableReport(Resources.ReportLabel_OfflineParameters, false, 0)
                    {
                        ApplicationId = ApplicationId.FdtReportingXhtml1, 
                        LinkedFunctionId = 0
                    },

                    // ExecutableReport 2
                    new ExecutableReport(Resources.ReportLabel_OnlineParameters, true, 1)
                    {
                        ApplicationId = ApplicationId.FdtReportingXhtml1,
                        LinkedFunctionId = 1
                    }
                }
            };
        }

        /// <summary>
        /// Only reportId and directoryPath reach GenerateReport; the progress callback is not used.
        /// </summary>
        public IAsyncResult BeginGenerateReport(int reportId, Uri directoryPath, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return _coreDeviceModel.DtmComponent.DtmOperation.Execute(
                    (c, t) => GenerateReport(reportId, directoryPath),
                    callback,
                    asyncState);
        }

        public void CancelGenerateReport(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        /// <summary>
        /// Yields the string GenerateReport returned, which is a file name relative to the
        /// requested directory, not a full path.
        /// </summary>
        public string EndGenerateReport(IAsyncResult asyncResult)
        {
            return DtmOperation<string>.End(asyncResult);
        }

        public ReportInfo Reports { get; }

        public virtual string GenerateReport(int reportId, Uri directoryPath)
        {
            try
            {
                // Create report file
                var randomFile = Path.ChangeExtension(Path.GetRandomFileName(), "xhtml");                            //e.g. fl0ndwiz.4ox.xhtml
                // LocalPath requires directoryPath to be an absolute URI such as a file URI; a
                // relative Uri throws here, and the error is logged and rethrown.
                var path = Path.Combine(directoryPath.LocalPath, randomFile);                 //e.g. /path/to/fl0ndwiz.4ox.xhtml

                // Values are written into the instance returned by CreateInstance, and the report
                // is built from that instance alone.
                var coreParameterData = _coreDeviceModel.CoreData.CreateInstance();

                // Create parameter info for the data model
                // A list of all parameters (categorized for xslt templates)
                List<ParameterInfo> parameterList;

                // A serialized xml source document
                string xmlString;

                switch (reportId)
                {
                    //OfflineParameters
                    case 0:
                        {
                            Logger.Info("Generating offline report section.", nameof(GenerateReport));

                            var dataIdAndValues = new CoreParameterDataIdValue(new Dictionary<string, string>());
                            // Reads the parameters selected by the CommunicationChannel and
                            // Properties filters from the instance dataset and blocks on the task
                            // with Result. The returned values are copied into the model by
                            // matching each key to a property's Property.Name.
                            dataIdAndValues.ParameterDetails = _coreDeviceModel.InstanceDataSource.ReadData(coreParameterData.GetParameterDataIdAndValues(Filter.CommunicationChannel | Filter.Properties)).Result;

                            dataIdAndValues.ParameterDetails.ForEach(
                                a => coreParameterData.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value));
                            break;
                        }
                    //OnlineParameters
                    case 1:
                        {
                            try
                            {
                                Logger.Info("Generating online report section.", nameof(GenerateReport));

                                var dataIdAndValues = coreParameterData.GetParameterDataIdAndValues(Filter.CommunicationChannel);

                                // The report still succeeds when there is no parent communication
                                // channel or no connect signal arrives within 10000 ms (10 s). The
                                // file then holds only the not-connected message, and the XSL
                                // template is not used.
                                if (_coreDeviceModel.DtmComponent.ParentCommunicationChannel == null || !((ICoreDeviceCommunication)_coreDeviceModel.CommunicationController).WaitForConnectSignal(10000))
                                {
                                    File.WriteAllText(path, $"<div>{Resources.Reporting_NotConnectedMessage}</div>");
                                    return randomFile;
                                }

                                // FromAsync pairs the Begin/End device read, and Wait blocks until
                                // it completes. The next step copies values from the same
                                // dataIdAndValues object that was passed to
                                // BeginReadDataFromDevice.
                                Task.Factory.FromAsync(
                                    _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((_, __) => { }, null, dataIdAndValues),
                                    _coreDeviceModel.OnlineOperations.EndReadDataFromDevice
                                ).Wait();

                                dataIdAndValues.ParameterDetails.ForEach(
                                    a => coreParameterData.CoreDataProperties.Values.FirstOrDefault(b => a.Key == b.Property.Name).SetInternalValue(a.Value));
                            }
                            catch (Exception ex)
                            {
                                // Any failure in the online branch, including the not-connected
                                // file write and the device read, is wrapped once here and then
                                // logged and rethrown by the outer handler.
                                throw new ApplicationException("Error reading online data.", ex);
                            }

                            break;
                        }
                    // Any id other than 0 or 1 ends here; the exception is logged and rethrown by
                    // the outer handler.
                    default:
                        {
                            throw new ApplicationException("Invalid report.");
                        }
                }

                // Generate report
                parameterList = coreParameterData.CoreDataProperties.OrderBy(p => p.Value.Order).Where(p => !string.IsNullOrEmpty(p.Value.ParameterPanelName)).Select(p => new ParameterInfo
                {
                    Name = p.Key,
                    DataItem = p.Value.DataItem,
                    Panel = p.Value.ParameterPanelName,
                    ValueDisplay = p.Value.ValueDisplay,
                    TerminalConnectionBitmap = p.Value.TerminalConnectionBitmap != null ? "data:image/png;base64," + Convert.ToBase64String(Utilities.BitmapToByteArray(p.Value.TerminalConnectionBitmap)) : string.Empty
                }).ToList();

                // Create source document
                // Use a blank namespace for the root node.
                xmlString = parameterList.SerializeToString("");

                // Generate the file using the xsl template and xml source doc.
                File.WriteAllText(path, Utilities.XslTransform(Resources.ReportTemplate, xmlString));

                // Properties without a ParameterPanelName were left out of the report, and the
                // rest were ordered by Order. A terminal bitmap is embedded as a base64 PNG data
                // URI, so the XHTML refers to no separate image file. Only the random file name is
                // returned, not the combined path.
                return randomFile;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(GenerateReport));
                throw;
            }
        }

        /// <summary>
        /// One record per reported property, passed to SerializeToString; the ReportTemplate XSL
        /// works on the resulting XML, so renaming a field can change what the template sees.
        /// </summary>
        public class ParameterInfo
        {
            public string Name;
            public CoreDataItem DataItem;
            public string Panel;
            public string ValueDisplay;
            /// <summary>
            /// Either empty or a data:image/png;base64 URI built from the property's bitmap.
            /// </summary>
            public string TerminalConnectionBitmap;
        }
        private static readonly ICoreLogger Logger = LogManager<CoreReporting>.GetLogger();
    }
}
