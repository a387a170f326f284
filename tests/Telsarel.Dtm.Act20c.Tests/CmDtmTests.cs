/*
 * Exercises the CM module's DTM end to end against CmModule, which keeps the node's object
 * dictionary on a simulated CANopen bus behind the gateway. Each test seeds objects with
 * SetParameter, encoded as the DTM's own mapping encodes them, and usually goes online. It then
 * drives an upload, a download, a report, a command function or a user interface function through
 * Request. It checks the objects read back with GetParameter or the writes recorded by Downloads,
 * whose Item2 is the object index and Item4 the bytes written. Each module is disposed at the end
 * of its test, which stops its Modbus TCP slave.
 */
using System;
using System.Linq;
using System.Text;
using Telsarel.Dtm.Act20cCM.Shared.Definitions.Enumerations;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Act20cCM.Shared.Messages;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>The CM module's DTM through the gateway's In-Rail-Bus (CANopen SDO as Modbus MEI 0x0D).</summary>
    public class CmDtmTests
    {
        /// <summary>
        /// Values set before going online are the device's; Upload copies them into the dataset,
        /// and the offline report (id 8) then lists them.
        /// </summary>
        [Fact]
        public void UploadReadsTheModuleAndTheOfflineReportShowsIt()
        {
            using (var module = new CmModule())
            {
                module.SetParameter("DeviceTag", "PUMP-7");
                module.SetParameter("AORange", 2); // 0 to 5 V
                module.GoOnline();
                // The frame sets the node id, an offline change not yet sent: closing the offline screen online offers to send it.
                module.Dtm.NetworkData.SetAddressInfo(new Cynorix.Dtm.Network.AddressInfo(Telsarel.CANopen.DataTypes.CanOpenInfo.ProtocolGuid) { DeviceAddresses = new Fdt.FdtList<Cynorix.Dtm.Network.DeviceAddress>(
                    new Cynorix.Dtm.Network.DeviceAddress<Telsarel.CANopen.DataTypes.Dtm.Network.CanOpenDeviceAddress>(0, new Telsarel.CANopen.DataTypes.Dtm.Network.CanOpenDeviceAddress(CmModule.NodeId))) });
                // Registering and then unregistering function 8 acts as opening and closing the
                // offline parameterization screen; with the unsent node id pending, the frame must
                // have recorded the data-set-changed question.
                var offlineUi = Guid.NewGuid();
                module.Dtm.UserInterfaceConnector.RegisterUserInterface(8, offlineUi);
                module.Dtm.UserInterfaceConnector.UnregisterUserInterface(offlineUi);
                Assert.Contains(Telsarel.Dtm.Common.Resources.StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Message, module.Frame.Messages);

                module.Upload();

                var report = module.Report(8);
                Assert.Contains("Report Offline Parameters", report);
                Assert.Contains("<td>Device Tag</td><td></td><td>PUMP-7", report);
                // The hardware version comes from object 0x1009, which the CmModule constructor
                // fills with 1.2.3.
                Assert.Contains("<td>Hardware Version</td><td></td><td>1.2.3", report);
                // AORange 2 is reported by its enumeration name for the 0 to 5 V range.
                Assert.Contains("Voltage_0_5V", report);
            }
        }

        /// <summary>
        /// After the upload the dataset holds PUMP-7 and range 2; the device is then changed behind
        /// the DTM, and the download has to put the dataset's values back.
        /// </summary>
        [Fact]
        public void DownloadWritesWhatDiffersThenStoresAndResetsTheStatistics()
        {
            using (var module = new CmModule())
            {
                module.SetParameter("DeviceTag", "PUMP-7");
                module.SetParameter("AIRange", 2);
                module.GoOnline();
                module.Upload();
                // Another tool changes the settings; the module's parameter hash changes with them.
                module.SetParameter("DeviceTag", "OTHER");
                module.SetParameter("AIRange", 0);
                // 1 differs from the 0x5A5A the CmModule constructor seeds.
                module.SetParameter("ApplicationParameterHash", 1u);
                // Clearing under the bus lock, the same lock Downloads reads under, leaves only
                // the writes the download makes while the DTM's cyclic work goes on.
                lock (module.Bus) module.Bus.Downloads.Clear();

                module.Download();

                // The string object comes back padded, so trailing NULs and spaces are trimmed
                // before comparing.
                Assert.Equal("PUMP-7", ((string)module.GetParameter("DeviceTag")).TrimEnd('\0', ' '));
                Assert.Equal(2, Convert.ToInt32(module.GetParameter("AIRange")));
                // Object 0x1010 is CANopen's store-parameters object; the ASCII signature save is
                // what a write to it must carry.
                var save = module.Downloads().Single(d => d.Item2 == 0x1010);
                Assert.Equal("save", Encoding.ASCII.GetString(save.Item4));
                // A new range invalidates every statistic.
                Assert.Equal(new byte[] { 0xFF }, module.Downloads().Single(d => d.Item2 == 0x2090).Item4);
            }
        }

        /// <summary>
        /// 0x4711 goes into the object CmModule registers as the bus's lock register; the download
        /// must then fail with the FDT lock exception and leave the device as the other tool set
        /// it.
        /// </summary>
        [Fact]
        public void AModuleLockedByAnotherToolRefusesTheDownload()
        {
            using (var module = new CmModule())
            {
                module.GoOnline();
                module.Upload();
                module.SetParameter("DeviceTag", "OTHER");
                module.SetParameter("ApplicationParameterHash", 1u);
                module.SetParameter("LockDevice", 0x4711u);
                lock (module.Bus) module.Bus.Downloads.Clear();

                var refused = Record.Exception(() => module.Download());
                // The exception may arrive wrapped in an AggregateException, in which case its
                // inner exception is the one checked.
                Assert.IsType<Fdt.FdtLockDatasetException>(refused is AggregateException aggregate ? aggregate.InnerException : refused);
                // Exactly one message box is recorded by the frame.
                Assert.Single(module.Frame.Messages);

                Assert.Equal("OTHER", ((string)module.GetParameter("DeviceTag")).TrimEnd('\0', ' '));
                // Neither object 0x2010 nor the store object 0x1010 may have been written.
                Assert.DoesNotContain(module.Downloads(), d => d.Item2 == 0x2010 || d.Item2 == 0x1010);
            }
        }
    
        /// <summary>
        /// Function 104 resets the chosen condition monitoring data; the two flags chosen here give
        /// 0x11 in object 0x2090, bits 0 and 4 set, where the download test above expects 0xFF.
        /// </summary>
        [Fact]
        public void ResetOfConditionMonitoringWritesTheChosenResetBits()
        {
            using (var module = new CmModule())
            {
                module.GoOnline();
                lock (module.Bus) module.Bus.Downloads.Clear();

                // Request opens function 104, sends the reset request with its invoke id, returns
                // the answer and closes the function again.
                var response = module.Request<CmResetConditionMonitoringDataResponse>(104, invokeId => new CmResetConditionMonitoringDataRequest(invokeId,
                    new ResetConditionMonitoringInfo { OperationTime = true, HighHighCount = true }));

                Assert.True(response.Success, response.ErrorMessage);
                Assert.Equal(new byte[] { 0x11 }, module.Downloads().Single(d => d.Item2 == 0x2090).Item4);
            }
        }

        /// <summary>
        /// Function 4 is diagnosis; its init response must reflect the NE107 status and operating
        /// time seeded into the module.
        /// </summary>
        [Fact]
        public void DiagnosisShowsTheModuleStatusLedAndOperatingHours()
        {
            using (var module = new CmModule())
            {
                module.SetParameter("NE107DeviceStatus", 4); // failure
                module.SetParameter("DeviceOperationTime", 1234);
                module.GoOnline();

                var response = module.Request<CmDiagnosisInitResponse>(4, invokeId => new CmDiagnosisInitRequest(invokeId));

                // Status 4 comes out as the Failure flag and a red blinking power LED, and the
                // operating time passes through as 1234 hours.
                Assert.Equal(Cynorix.Dtm.StatusFlag.Failure, response.CmDiagnosisData.DiagnosisInfo.DeviceStatusFlag);
                Assert.Equal(LEDStatus.RedBlinking, response.CmDiagnosisData.LedInfo.PwrLed);
                Assert.Equal(1234u, response.CmDiagnosisData.TotalOperationHours);
            }
        }
    
        /// <summary>
        /// Function 5 gets its init request before the function request; Request returns only the
        /// last response.
        /// </summary>
        [Fact]
        public void SimulationSwitchesTheRelaySimulationOnTheModule()
        {
            using (var module = new CmModule())
            {
                module.GoOnline();

                var response = module.Request<SimulationFunctionResponse>(5,
                    invokeId => new SimulationInitRequest(invokeId),
                    invokeId => new SimulationFunctionRequest(invokeId, new CmSimulationData { RelaySimulationActive = true, RelaySimulationValue = true }));

                Assert.True(response.Success, response.ErrorMessage);
                // Both relay simulation objects on the module must read true once the request is
                // handled.
                Assert.Equal(true, module.GetParameter("RelaySimulationActive"));
                Assert.Equal(true, module.GetParameter("RelaySimulationValue"));
            }
        }

        /// <summary>
        /// Messages round-trip through a DataContractSerializer typed by the base request or
        /// response class; the connector's KnownMessageTypes are what let it write and read the
        /// derived simulation types.
        /// </summary>
        [Fact]
        public void TheSimulationMessagesCrossTheUiBoundaryWithTheirData()
        {
            using (var module = new CmModule())
            {
                // Screens and business logic exchange their messages through the data contract serializer.
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Cynorix.Dtm.DtmRequestMessage), module.Dtm.UserInterfaceConnector.KnownMessageTypes);
                var stream = new System.IO.MemoryStream();
                serializer.WriteObject(stream, new SimulationFunctionRequest(Guid.NewGuid(), new CmSimulationData { RelaySimulationActive = true, RelaySimulationValue = true }));
                stream.Position = 0;

                var request = (SimulationFunctionRequest)serializer.ReadObject(stream);

                Assert.True(request.SimulationData.RelaySimulationActive);
                Assert.True(request.SimulationData.RelaySimulationValue);

                serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Cynorix.Dtm.DtmResponseMessage), module.Dtm.UserInterfaceConnector.KnownMessageTypes);
                stream = new System.IO.MemoryStream();
                serializer.WriteObject(stream, new SimulationFunctionResponse(false, "relay failed"));
                stream.Position = 0;
                // For the response, only the error message of a failed answer is checked after the
                // round trip.
                Assert.Equal("relay failed", ((SimulationFunctionResponse)serializer.ReadObject(stream)).ErrorMessage);
            }
        }

        /// <summary>
        /// The GetBusMappingInfoRequest goes to the DtmMessageConnector rather than to a user
        /// interface, with 27648 as the end of the process data range.
        /// </summary>
        [Fact]
        public void TheModbusTableMapsTheOperatingHoursToTheObjectTheDtmReads()
        {
            using (var module = new CmModule())
            {
                var connector = module.Dtm.DtmMessageConnector;
                var table = (Telsarel.CANopen.DataTypes.PrivateMessages.GetBusMappingInfoResponse)connector.EndProcessMessages(connector.BeginProcessMessages(
                    new[] { new Telsarel.CANopen.DataTypes.PrivateMessages.GetBusMappingInfoRequest { ProcessDataRangeEnd = 27648 } }, null, null, null)).Single();

                // The mapping's generic type is not named here, so dynamic reads its Index and
                // SubIndex; exactly one table entry may carry that index.
                dynamic operatingHours = CmModule.Mappings.CanOpenMappings["DeviceOperationTime"];
                var entry = table.MappingInfos.Single(m => m.Index == (ushort)operatingHours.Index);
                Assert.Equal((byte)operatingHours.SubIndex, entry.SubIndex);
            }
        }

        /// <summary>
        /// Diagnosis (function 4) is registered so that an open diagnosis exists to be updated; the
        /// event handler records whether any batch holds a CmDiagnosisUpdateEventMessage.
        /// </summary>
        [Fact]
        public void AnOpenDiagnosisIsUpdatedAfterTheFactoryDefaultsAreRestored()
        {
            using (var module = new CmModule())
            {
                module.GoOnline();
                var invokeId = Guid.NewGuid();
                module.Dtm.UserInterfaceConnector.RegisterUserInterface(4, invokeId);
                var diagnosisUpdated = false;
                ((Cynorix.Dtm.CommonComponent.Infrastructure.FunctionController)module.Runtime.Component.Functions).UiFunctionEvent +=
                    messages => diagnosisUpdated |= messages.Any(m => m is CmDiagnosisUpdateEventMessage);

                // Command function 103 restores the defaults (object 0x1011) and announces the device's new values.
                var command = module.Dtm.CommandFunction;
                // BeginExecute and EndExecute run command 103 to completion before the asserts.
                command.EndExecute(command.BeginExecute(103, null, (p, s) => { }, null, null));

                Assert.Contains(module.Downloads(), d => d.Item2 == 0x1011);
                Assert.True(diagnosisUpdated);
                // The diagnosis registration is removed before the module is disposed.
                module.Dtm.UserInterfaceConnector.UnregisterUserInterface(invokeId);
            }
        }

        /// <summary>
        /// Levels are entered in ampere and checked against each other: HighHigh 4.0 with High 4.5
        /// above it is invalid, while 4.0 with 2.5 is valid.
        /// </summary>
        [Fact]
        public void AnEnteredAlarmLevelIsScaledForTheModuleAndOneBelowTheNextLowerIsInvalid()
        {
            using (var module = new CmModule())
            {
                // Offline parameterization (function 8) takes the levels in ampere; the 5 A range is the default.
                var page = module.Request<GetControlDataResponse>(8,
                    invokeId => Enter(invokeId, "HighHighLimitAlarmLevel", 4.0),
                    invokeId => Enter(invokeId, "HighLimitAlarmLevel", 4.5),
                    invokeId => new GetControlDataRequest(invokeId) { ParameterIds = new[] { "HighHighLimitAlarmLevel" } });
                // Without an apply, the page reports HighHigh as invalid with a nonempty
                // validation error.
                Assert.False(page.ParameterInfos["HighHighLimitAlarmLevel"].Valid);
                Assert.NotEmpty(page.ParameterInfos["HighHighLimitAlarmLevel"].ValidationError);

                // The levels are entered again, applied, and the dataset is then downloaded
                // online.
                page = module.Request<GetControlDataResponse>(8,
                    invokeId => Enter(invokeId, "HighHighLimitAlarmLevel", 4.0),
                    invokeId => Enter(invokeId, "HighLimitAlarmLevel", 2.5),
                    invokeId => new ApplyChangesRequest(invokeId) { Apply = true },
                    invokeId => new GetControlDataRequest(invokeId) { ParameterIds = new[] { "HighHighLimitAlarmLevel" } });
                Assert.True(page.ParameterInfos["HighHighLimitAlarmLevel"].Valid);
                module.GoOnline();
                // On the default 5 A range, 27648 stands for 5 A: 4.0 A gives 4.0 / 5 * 27648 =
                // 22118.4, read back as 22118, and 2.5 A gives 13824.
                module.Download();

                // The end of the range is 27648 on the module.
                Assert.Equal(22118, Convert.ToInt32(module.GetParameter("HighHighLimitAlarmLevel")));
                Assert.Equal(13824, Convert.ToInt32(module.GetParameter("HighLimitAlarmLevel")));
            }
        }

        /// <summary>
        /// Builds the SetControlDataRequest a screen sends for a typed value: the number is
        /// serialized into a ParameterUiInfo under the parameter's id.
        /// </summary>
        private static SetControlDataRequest Enter(Guid invokeId, string parameterId, double value)
        {
            var uiValue = new ParameterUiInfo();
            uiValue.SerializedValue.Serialize(value);
            return new SetControlDataRequest(invokeId) { Id = parameterId, Value = uiValue };
        }

        /// <summary>
        /// The function ids the DTM offers online as UiFunction items must match the ids on the
        /// DtmUserInterfaceFunctionAttribute of types in the Gui assembly.
        /// </summary>
        [Fact]
        public void EveryUiFunctionTheCmOffersHasItsUserInterface()
        {
            using (var module = new CmModule())
            {
                module.GoOnline();
                var offered = ((Cynorix.Dtm.CommonComponent.Infrastructure.FunctionController)module.Runtime.Component.Functions)
                    .Functions.FunctionItems.OfType<Cynorix.Dtm.Functions.UiFunction>().Select(f => f.FunctionId);

                System.Type[] types;
                // When some types fail to load, ReflectionTypeLoadException still gives the loaded
                // ones, with nulls for the rest, which are filtered out below.
                try { types = typeof(Telsarel.Dtm.Act20cCM.Gui.ResetConditionMonitoringUiFunction).Assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; } // WPF views do not load on Mono
                var built = types.Where(t => t != null)
                    .SelectMany(t => t.GetCustomAttributes(typeof(Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmUserInterfaceFunctionAttribute), false))
                    .Cast<Cynorix.Dtm.CommonComponent.Contract.Configuration.DtmUserInterfaceFunctionAttribute>().Select(a => a.FunctionId);

                // Sorting makes the comparison ignore order, but a duplicated id on either side
                // still makes the sequences differ.
                Assert.Equal(offered.OrderBy(id => id), built.OrderBy(id => id));
            }
        }
    }
}
