/*
 * Tests the Telsarel core through the small test DTM: its configuration catalogue, function
 * publication, dataset defaults and writes, XHTML reports, and online CBX Modbus communication.
 * Each test builds a fresh TestDtmHost. The communication tests pass a CbxModbusAdapter around a
 * ModbusRegisterDevice as the parent channel, go online with GoOnline, and then compare, download
 * or stop. Register values set before going online decide the result: the type code in holding
 * register 0x0001 has to be 100 for the connect check to pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Functions;
using Fdt;
using static Fdt.UserInfo;
using FieldDevices;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Implementations;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.Cbx;
using Xunit;

namespace Telsarel.Core.Tests
{
    public class CoreDtmTests
    {
        [Fact]
        public void ConfigurationBuildsTheDeviceTypeCatalogueFromTheDataModel()
        {
            var configuration = new TestDtmConfiguration();
            // The configuration is initialised without any runtime arguments before it is queried.
            configuration.Initialize(null, null, null);

            Assert.Equal("Test transmitter DTM", configuration.DtmIdentity.Name);
            // Exactly one device type is expected. Its name, dataset format id, classification and
            // bus category are all checked.
            var type = (DeviceTypeConfiguration)configuration.GetDeviceTypes(null).Single();
            Assert.Equal("TT-100", type.Identity.Name);
            Assert.Equal(new Guid("8a7b6c5d-4e3f-4a1b-9c8d-7e6f5a4b3c2d"), type.DatasetFormatId.Value);
            Assert.Equal(DeviceClassification.ClassificationId.Measurement, type.DeviceClassification.Id);
            Assert.Equal(CbxInfo.ProtocolId, type.BusCategories.Single().ProtocolId);
            // The ident entry of an unknown bus category is left out.
            Assert.Equal(CbxInfo.ProtocolId, type.DeviceIdentInfos.Single().Key.ProtocolId);
            // Assert.Same requires GetDeviceType to return the very instance in the list, not one
            // built anew.
            Assert.Same(type, configuration.GetDeviceType(type.Identity.Id));
        }

        [Fact]
        public void InitializeBuildsTheHandlerMapAndPublishesTheFunctions()
        {
            // With an operator-level user, functions meant for engineers are expected to come out
            // hidden.
            var host = new TestDtmHost(userLevel: UserLevel.Operator);

            // The keys are sorted before comparing, so the handler map's own order does not
            // matter. Ids 6 and 7 are expected to be absent.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 8, 9 }, host.Model.FunctionMessageHandlers.Keys.OrderBy(k => k));
            var functions = ((FunctionController)host.Component.Functions).FunctionInfo;
            Assert.Equal(0, functions.DefaultFunctionId);
            // Items are keyed by FunctionId, so each function's flags can be checked by id.
            var items = functions.FunctionItems.Cast<ExecutableFunction>().ToDictionary(f => f.FunctionId);
            Assert.True(items[0].Enabled && !items[0].Hidden);
            Assert.Equal(Fdt.ApplicationId.OfflineParameterization, items[0].ApplicationId);
            Assert.True(items[1].Hidden);                      // the online function is never listed
            Assert.False(items[1].Enabled);                    // not usable offline
            Assert.True(items[2].Hidden);                      // an engineer's function, user is an operator
        }

        [Fact]
        public void ANewDatasetGetsTheDefaultsAndReadsBackWhatIsWritten()
        {
            var host = new TestDtmHost();
            // The new dataset carries the same format id the catalogue test checks.
            Assert.Equal(new Guid("8a7b6c5d-4e3f-4a1b-9c8d-7e6f5a4b3c2d"), host.Component.Dataset.FormatId);

            var source = host.Model.InstanceDataSource;
            // ReadData takes a name-to-value map and fills in the null values. Setpoint reads back
            // as its default, the string "4".
            Assert.Equal("4", source.ReadData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", null } })).Result["Setpoint"]);

            // Two values are written in one call. The task's result is true when the write was
            // accepted.
            Assert.True(source.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", "15" }, { "ActiveDeviceType", "TT-100" } })).Result);
            // Both values are read back together to show they were stored in the same dataset.
            var read = source.ReadData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", null }, { "ActiveDeviceType", null } })).Result;
            Assert.Equal("15", read["Setpoint"]);
            Assert.Equal("TT-100", read["ActiveDeviceType"]);
        }

        [Fact]
        public void ReportIsWrittenAsXhtmlThroughTheTemplate()
        {
            var host = new TestDtmHost();
            var directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
            // Reporting is cast to CoreReporting to call its Begin/End pair directly. The function
            // id is OfflineParameters.
            var reporting = (CoreReporting)host.Model.Reporting;

            var file = reporting.EndGenerateReport(reporting.BeginGenerateReport((int)TelsarelFunction.OfflineParameters, new Uri(directory.FullName), null, null, null));

            var xhtml = File.ReadAllText(Path.Combine(directory.FullName, file));
            // The report is expected to have a heading for the group and a table row with the
            // parameter's name and its default value 4.
            Assert.Contains("<h2>Output</h2>", xhtml);
            Assert.Contains("<td>Setpoint</td>", xhtml);
            Assert.Contains("<td>4</td>", xhtml);
            Assert.Contains("<td>Current</td>", xhtml);          // enum values are shown by label
        }

        [Fact]
        public void CbxCommunicationReadsAndWritesModbusRtuFramesAndComparesWithTheDataset()
        {
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[0x0001] = 100;            // type code checked when going online
            device.HoldingRegisters[0x0010] = 7;              // setpoint
            device.InputRegisters[0x0020] = 1;                // mode
            // The adapter becomes the host's parent channel; without it GoOnline has no device to
            // reach.
            var host = new TestDtmHost(new CbxModbusAdapter(device));

            // GoOnline lowers the timeout and retry count to 1 and waits for the connect signal
            // with its default bound.
            Assert.True(host.GoOnline());
            Assert.Equal(OnlineState.ConnectedOnline, host.RuntimeInformation.DtmOnlineState);
            // read holding register 1: unit 1, function 3, address 0x0001, count 1, CRC D5 CA
            Assert.Equal(new byte[] { 0x03, 0x00, 0x01, 0x00, 0x01 }, device.Received[0]);

            var comparison = host.Model.Comparison;
            // The compare reads the device and checks it against the dataset. Setpoint 4 in the
            // dataset against 7 on the device makes the result differ.
            var result = comparison.EndDeviceDataCompare(comparison.BeginDeviceDataCompare(null, null, null));
            Assert.True(result.IsDifferent);
            // Detail labels have the form "group -> parameter", and both values are shown with
            // their unit.
            var detail = result.Details.Single(d => d.Label == "Output -> Setpoint");
            Assert.Equal("4 mA", detail.ValueInInstanceDataSet);
            Assert.Equal("7 mA", detail.ValueInReference);

            // A download writes the data set to the device.
            host.Model.InstanceDataSource.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", "9" } })).Wait();
            host.Download();
            Assert.Equal(9, device.HoldingRegisters[0x0010]);   // function 6
            // The mode is written too, as the dataset's 0, into holding register 0x0020, while
            // input register 0x0020 on the device held 1.
            Assert.Equal(0, device.HoldingRegisters[0x0020]);   // function 16
        }

        [Fact]
        public void StopWithoutAStartEndsAndLeavesTheDtmOffline()
        {
            var host = new TestDtmHost(new CbxModbusAdapter(new ModbusRegisterDevice(1)));
            // The stop is started through the contract interface with no start before it.
            var controller = (Cynorix.Dtm.CommonComponent.Contract.ICommunicationController)host.Communication;

            var stop = controller.BeginStopCommunication(null, null, null);

            // The 5000 bound turns a stop that never completes into a failing assertion instead of
            // a hanging test.
            Assert.True(stop.AsyncWaitHandle.WaitOne(5000), "the stop did not end");
            controller.EndStopCommunication(stop);
            Assert.False(host.Model.IsOnline);
        }

        [Fact]
        public void AnUnexpectedDeviceKeepsTheDtmOffline()
        {
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[0x0001] = 200;            // not the type code 100 the data model expects
            var host = new TestDtmHost(new CbxModbusAdapter(device));

            // The check fails, the connection counts as disturbed and is retried; it never goes online.
            Assert.False(host.GoOnline(2000));
            // Both the runtime's online state and the model's own flag must show the DTM offline.
            Assert.NotEqual(OnlineState.ConnectedOnline, host.RuntimeInformation.DtmOnlineState);
            Assert.False(host.Model.IsOnline);
        }
    }
}
