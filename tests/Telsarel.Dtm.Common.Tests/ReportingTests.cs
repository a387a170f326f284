/*
 * Tests parameter reports. The first test initializes a minimal DeviceModelBase subclass, lists
 * its available reports, generates report 5 into a temporary folder, and checks the file name and
 * that the file names the Speed parameter. The second test writes a string parameter containing
 * markup characters through both ParameterReportBase classes, parses each output as XML, and
 * expects the table cells to hold the text unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Reporting;
using Fdt;
using SydaRio.DtmManager.Globalization;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Xunit;
using TypeConfiguration = Cynorix.Dtm.CommonComponent.Contract.Configuration.TypeConfiguration;

namespace Telsarel.Dtm.Common.Tests
{
    public class ReportingTests
    {
        /// <summary>A device model on the framework with the "Speed" offline and "Lock" online datasets.</summary>
        private class ReportDeviceModel : BusinessLogic.DeviceModelBase
        {
            /// <summary>
            /// Only the two dataset hooks create anything, so the model has parameter datasets and
            /// nothing else.
            /// </summary>
            protected override void InitializeFunctionInfo() { }

            protected override void CreatePorts() { }

            protected override void CreateUiAdapter() { }

            protected override void CreateOfflineDataset() { SetOfflineDataset(new SpeedOfflineDataset()); }

            protected override void CreateOnlineDataset() { SetOnlineDataset(new LockOnlineDataset()); }

            protected override void CreateParameterExposureObjects() { }

            protected override void CreateCommunicationObjects() { }

            protected override void CreateCommandFunctions() { }
        }

        [Fact]
        public void OfflineParameterReportListsTheParametersWithTheirValues()
        {
            var deviceModel = new ReportDeviceModel();
            var deviceType = new TypeConfiguration(new IdentityInfo(Guid.NewGuid().ToString(), "Device", "Vendor", "1.0"), new DatasetFormatId(Guid.NewGuid()), new FdtList<BusCategory>());
            // Dataset and frame are null; the model is initialized as a new instance.
            deviceModel.Initialize(new DtmComponent(new DtmRuntimeInformation(Guid.NewGuid(), "Device", deviceType), null, null), DatasetState.NewInstance, null, null);
            var reporting = new BusinessLogic.ParameterExposure.Reporting(deviceModel);
            var directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(directory);
            try
            {
                var labels = reporting.Reports.AvailableReports.Select(item => item.Label).ToList();
                // The trailing separator marks the Uri as a folder, and the returned file name is
                // relative to that folder.
                var fileName = reporting.EndGenerateReport(reporting.BeginGenerateReport(5, new Uri(directory + Path.DirectorySeparatorChar), (info, state) => { }, null, null));
                var content = File.ReadAllText(Path.Combine(directory, fileName));

                // The offline report is listed before the online one.
                Assert.Equal(new[] { "Offline Parameters", "Online Parameters" }, labels);
                Assert.Equal("OfflineParameters.html", fileName);
                Assert.Contains("Speed", content);
                Assert.Contains("5", content);
            }
            finally
            {
                // Recursive delete removes the folder and the generated report, even when an
                // assertion fails.
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void ParameterReportShowsAStringValueWithMarkupCharactersAsText()
        {
            var model = new SpeedOfflineDataset();
            model.AddStringParameter("Tag", new ResourceToken("Tag"), string.Empty, new ResourceToken(string.Empty), true);
            var workingCopy = model.CreateWorkingCopy();
            // The value is set on a working copy, and both reports read from that copy's parameter
            // access.
            workingCopy.ParameterAccess.SetParameterValue("Tag", "Pump <A> & B");
            var screen = new ScreenDefinition(new[] { new ScreenParameter("Tag") });
            var builtCopy = new StringBuilder();
            var linkedCopy = new StringBuilder();

            // Both report classes get the same input: the one from the ParameterExposure namespace
            // and the one named in full.
            new ParameterReportBase(builtCopy, workingCopy.ParameterAccess).WriteParameterReport("Tags", screen);
            new Telsarel.Dtm.Common.Reporting.ParameterReportBase(linkedCopy, workingCopy.ParameterAccess).WriteParameterReport("Tags", screen);

            foreach (var report in new[] { builtCopy.ToString(), linkedCopy.ToString() })
            {
                // Ignoring DTD processing lets the parse continue if the report starts with a
                // document type declaration.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore };
                using (var reader = XmlReader.Create(new StringReader(report), settings))
                {
                    // cell.Value decodes entities, so the raw text comes back only if it was
                    // escaped. Unescaped "<A>" and "&" would fail the parse or split the cell into
                    // elements.
                    var cells = XDocument.Load(reader).Descendants().Where(element => element.Name.LocalName == "td").Select(cell => cell.Value.Trim()).ToList();
                    // The cells are the name "Tag", an empty cell, and the value.
                    Assert.Equal(new[] { "Tag", string.Empty, "Pump <A> & B" }, cells);
                }
            }
        }
    }
}
