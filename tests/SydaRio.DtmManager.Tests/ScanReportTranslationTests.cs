/*
 * Tests three things. First, a hardware scan through the Modbus test device, both online and with
 * no connection. Second, generating a parameter report into a temporary directory and reading it
 * back as XHTML. Third, translating standard-library tokens, including an unknown key.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.Modbus;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.ParameterExposure.Reporting;
using SydaRio.DtmManager.Parameter.Types.Core;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class ScanReportTranslationTests
    {
        [Fact]
        public void HardwareScanReadsTheDeviceIdentification()
        {
            var hardwareInformation = ModbusDeviceModel.Online(new ModbusSlave()).HardwareInformation;

            // Scans for the fixed test protocol id, with no callbacks or state.
            var result = ((TestHardwareInformation)hardwareInformation).EndHardwareScan(((TestHardwareInformation)hardwareInformation).BeginHardwareScan(TestNetworkData.ModbusTcp, null, null, null));

            // "Vendor" is identification object 0 and "Application" is object 6, so both the
            // code-1 request (objects 0..2) and a request for objects 3..6 were answered.
            var scanInfo = ((DeviceScanInfo<ModbusDeviceScanInfo>)result).ProtocolSpecificInfo;
            Assert.Equal("Vendor", scanInfo.VendorName);
            Assert.Equal("Application", scanInfo.UserApplicationName);
            Assert.Equal(TestNetworkData.ModbusTcp, scanInfo.BusProtocolId);
        }

        [Fact]
        public void HardwareScanSendsNothingWhenTheConnectionFails()
        {
            // The DTM is not set online, so the connection is refused.
            var slave = new ModbusSlave();
            // Built without Online, so StartCommunication is never called.
            var deviceModel = new ModbusDeviceModel();
            deviceModel.Initialize(TestDeviceModel.CreateComponent(new ParentChannel(slave)), DatasetState.NewInstance, null, null);
            var hardwareInformation = (TestHardwareInformation)deviceModel.HardwareInformation;

            Assert.ThrowsAny<Exception>(() => hardwareInformation.EndHardwareScan(hardwareInformation.BeginHardwareScan(TestNetworkData.ModbusTcp, null, null, null)));
            // The slave logs every request it gets, so an empty list shows nothing reached it.
            Assert.Empty(slave.RequestIds);
        }

        private class Reports : ReportingBase
        {
            public Reports(DeviceModelBase deviceModel) : base(deviceModel, DtmOperationExecutionType.Synchronous) { }

            protected override void InitializeReportInfo()
            {
                // Reports the offline dataset's working copy, with one Value column and only the
                // Speed parameter.
                var report = new ParameterReport("parameters.html", new ResourceToken("Drive parameters"), DeviceModel.OfflineDataset.CreateWorkingCopy(), DeviceModel);
                report.AddColumn(PropertyIds.Value, new ResourceToken("Value"));
                report.AddParameter("Speed");
                // Registers the report under id 1 with the label "Parameters";
                // BeginGenerateReport(1, ...) selects it.
                AddExecutableReport(1, report, null, new ResourceToken("Parameters"), false);
            }
        }

        [Fact]
        public void ParameterReportWritesTheXhtmlReport()
        {
            var deviceModel = new TestDeviceModel();
            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);
            var reports = new Reports(deviceModel);
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

            Assert.Equal("Parameters", reports.Reports.AvailableReports.Single().Label);
            // EndGenerateReport returns a file name relative to the target directory, which is
            // joined back on when loading.
            var fileName = reports.EndGenerateReport(reports.BeginGenerateReport(1, new Uri(directory.FullName), (progress, state) => { }, null, null));

            XNamespace xhtml = "http://www.w3.org/1999/xhtml";
            var document = XDocument.Load(Path.Combine(directory.FullName, fileName));
            Assert.Equal("Drive parameters", document.Descendants(xhtml + "title").Single().Value);
            // Speed is the only row, so the last cell holds its offline value 5.
            Assert.Equal("5", document.Descendants(xhtml + "td").Last().Value.Trim());
            directory.Delete(true);
        }

        [Fact]
        public void ResXTranslatorTranslatesTheStandardLibraryTexts()
        {
            var deviceModel = new TestDeviceModel();
            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);

            Assert.Equal("Time-out.", deviceModel.TranslateToken(new ResourceToken(ResourceToken.StandardLibraryModule, "CommErrors_Timeout")));
            // An unknown key comes back as the key in parentheses.
            Assert.Equal("(NoSuchText)", deviceModel.TranslateToken(new ResourceToken(ResourceToken.StandardLibraryModule, "NoSuchText")));
        }
    }
}
