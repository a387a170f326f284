/*
 * Tests the Modbus TCP communication DTM: its catalogue entry, its single child channel, a stop
 * without a start, the scan of configured IP ranges, the reset page and the child address table.
 * Most tests build the model with DtmHost for a new data set and never go online. The scan test
 * runs a Modbus TCP slave on port 502 while it lasts. ScanProbe calls the protected scan of
 * ChildScanning directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Modbus;
using Fdt;
using Fdt.Modbus;
using FieldDevices;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.ModbusCom.Dtm;
using Telsarel.ModbusCom.Dtm.Configuration;
using Xunit;

namespace Telsarel.GatewayDtms.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so only one test at a time binds
    /// port 502.
    /// </summary>
    [Collection("Modbus TCP port 502")]
    public class ModbusComTests
    {
        [Fact]
        public void CatalogueOffersTheModbusTcpCommunicationDevice()
        {
            var configuration = new DtmConfiguration();
            configuration.Initialize(null, null, null);

            // Single requires that the catalogue holds exactly one device type.
            var type = (DeviceTypeConfiguration)configuration.GetDeviceTypes(null).Single();
            Assert.Equal("MODBUS-TCP-COM-WI", type.Identity.Name);
            var ident = (ModbusDeviceIdentInfo)type.DeviceIdentInfos.Single().Value.ProtocolIdentInfo;
            Assert.Equal("1334930000", ident.DeviceTypeCode.Value);
            Assert.Equal(ModbusTCPInfo.ProtocolId, ident.ProtocolId);
        }

        [Fact]
        public void InitialiseOffersOneModbusChannelAndTheResetFunction()
        {
            var host = new DtmHost<DeviceModel>(new DtmConfiguration());

            Assert.Equal("Modbus TCP Ch", host.Channels.Channels.Single().ChannelId);
            // Child requests on the channel go through the same CoreChildCommunication object that
            // the model exposes.
            Assert.Same(host.Model.CoreChildCommunication, host.Model.ChildCommunicationChannel.Communication);
            // The reset page (26) reaches the offline handler, which knows the reset topic.
            Assert.IsType<Telsarel.Core.MessageHandlers.CoreOfflineUiMessageHandler>(host.Model.FunctionMessageHandlers[26]);
        }

        [Fact]
        public void StopWithoutAStartEndsAndLeavesTheDtmOffline()
        {
            var host = new DtmHost<DeviceModel>(new DtmConfiguration());
            var controller = host.Model.CommunicationController;

            // The stop is requested although communication was never started, and its handle must
            // still signal within 5000 ms.
            var stop = controller.BeginStopCommunication(null, null, null);

            Assert.True(stop.AsyncWaitHandle.WaitOne(5000), "the stop did not end");
            // End completes the asynchronous pair. Afterwards the model must report that it is
            // offline.
            controller.EndStopCommunication(stop);
            Assert.False(host.Model.IsOnline);
        }

        [Fact]
        public void ScanFindsTheSlaveOnTheActiveRangeByItsIdentification()
        {
            // The slave is at unit 0 with three Modbus device identification objects. The scan
            // reports object 0x01 as ProductCode and object 0x06 as UserApplicationName.
            var device = new ModbusRegisterDevice(0);
            device.IdentificationObjects[0x00] = "Telsarel";
            device.IdentificationObjects[0x01] = "1334930000";
            device.IdentificationObjects[0x06] = "0008210|0007674";
            // Disposing the slave when the using block ends frees port 502 for later tests.
            using (new ModbusTcpSlave(device, 502))
            {
                var host = new DtmHost<DeviceModel>(new DtmConfiguration());
                host.Model.InstanceDataSource.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string>
                {
                    { "TargetNetwork1StartIp", "127.0.0.1" }, { "TargetNetwork1EndIp", "127.0.0.1" }, { "IsTargetNetwork1Active", "1" },
                    { "IsTargetNetwork2Active", "0" }, { "IsTargetNetwork3Active", "0" }, { "IsTargetNetwork4Active", "0" }, { "IsTargetNetwork5Active", "0" }
                })).Wait();

                host.Model.CoreDeviceCommunication.CommunicationRequestTimeOut = 1;   // as starting communication sets it from the data set
                var found = new ScanProbe(host.Model).Run("Modbus TCP Ch");

                var scanned = ((DeviceScanInfo<ModbusDeviceScanInfo>)found.Single()).ProtocolSpecificDeviceScanInfo;
                Assert.Equal("127.0.0.1", ((Cynorix.Dtm.Network.Modbus.ModbusDeviceTcpAddress)scanned.Address).TcpAddress);
                Assert.Equal("1334930000", scanned.ProductCode);
                Assert.Equal("0008210|0007674", scanned.UserApplicationName);
                // The scan closes the connection it opened to the device.
                Assert.DoesNotContain(System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections(),
                    c => c.RemoteEndPoint.Port == 502 && c.State == System.Net.NetworkInformation.TcpState.Established);
            }
        }

        [Fact]
        public void ResetPageWritesTheFactoryDefaultsBackToTheDataSet()
        {
            var host = new DtmHost<DeviceModel>(new DtmConfiguration());
            // ReadData is given the id to read with a null value, and its result is then indexed
            // by that id.
            var isActive = new Dictionary<string, string> { { "IsTargetNetwork3Active", null } };
            // Network 3 is switched on first, so the reset has a value to change back.
            host.Model.InstanceDataSource.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "IsTargetNetwork3Active", "1" } })).Wait();

            // The reset page (26) sends the offline values of fresh data as the reset topic's payload.
            var defaults = new Telsarel.ModbusCom.Dtm.DataAccess.ModbusComDtmData().GetParameterDataIdAndValues(Telsarel.Core.Shared.Filter.OfflineDataOnly);
            // The reset topic carries the defaults as its payload. An empty Error means the
            // handler accepted them.
            var response = host.Model.FunctionMessageHandlers[FunctionMessage.OfflineMessage].HandleMessage(new[]
                { new Telsarel.Core.DataAccess.Messages.CoreRequestMessage(Telsarel.Core.Shared.Topics.ResetOfflineDataTopic, null) { Payload = defaults } }).Single();

            Assert.Equal(string.Empty, response.Error);
            // Reading back "0" instead of the earlier "1" shows that the defaults reached the
            // instance data.
            Assert.Equal("0", host.Model.InstanceDataSource.ReadData(new CoreParameterDataIdValue(isActive)).Result["IsTargetNetwork3Active"]);
        }

        [Fact]
        public void AddressTableListsTheChildrenAndSetsAChangedAddress()
        {
            // The project topology links the coupler's system tag to its model. The final check
            // reads the new address from that model's network data.
            var topology = new Cynorix.Dtm.CommonComponent.Infrastructure.ProjectTopology();
            var host = new DtmHost<DeviceModel>(new DtmConfiguration(), frame: new Cynorix.Dtm.CommonComponent.Infrastructure.FrameApplication(topology));
            // The coupler is a second, complete DTM model, registered under its own system tag
            // with the name "coupler".
            var coupler = new DtmHost<Telsarel.ModbusCouplerGtw.Dtm.DeviceModel>(new Telsarel.ModbusCouplerGtw.Dtm.Configuration.DtmConfiguration());
            var tag = coupler.RuntimeInformation.DtmSystemTag;
            topology.Add(tag, coupler.Model, "coupler");
            var subTopology = host.Model.ChildCommunicationChannel.SubTopology;
            var type = new TypeInfo(Guid.NewGuid(), new[] { new BusCategory(ModbusTCPInfo.ProtocolId, ModbusTCPInfo.ProtocolName, BusCategory.CategoryType.Slave) });
            // The child joins "Modbus TCP Ch" under the coupler's tag, with a type whose only bus
            // category is Modbus TCP slave.
            subTopology.EndChildAdded(subTopology.BeginChildAdded("Modbus TCP Ch", type, tag, Guid.Empty, null, null));
            // Function 9 is the address table page that handles both topics below.
            var table = host.Model.FunctionMessageHandlers[9];

            // The set request maps a child's system tag to its new IP address. The list request
            // that follows shows the table's view of it.
            var set = table.HandleMessage(new[] { new CoreRequestMessage(Telsarel.Core.Shared.Topics.SetChildDtmAddressTopic, null) { Payload = new Dictionary<Guid, string> { { tag, "127.0.0.2" } } } }).Single();
            var rows = ((CoreTopologyData)table.HandleMessage(new[] { new CoreRequestMessage(Telsarel.Core.Shared.Topics.GetChildDtmListTopic, null) }).Single().Payload).CoreTopologyDataInfo;

            Assert.Equal(string.Empty, set.Error);
            Assert.Equal(new[] { ("coupler", "127.0.0.2") }, rows.Select(r => (r.DtmInstanceName, r.DeviceAddress)));
            // The new address must also be the first Modbus TCP device address in the coupler's
            // own network data.
            var address = coupler.Model.NetworkData.GetAddressInfo(ModbusTCPInfo.ProtocolId).DeviceAddresses[0];
            Assert.Equal("127.0.0.2", ((Cynorix.Dtm.Network.DeviceAddress<Cynorix.Dtm.Network.Modbus.ModbusDeviceTcpAddress>)address).ProtocolSpecificDeviceAddress.TcpAddress);
        }

        /// <summary>Calls the DTM's own scan the way the core's scan request does once connected.</summary>
        private class ScanProbe : ChildScanning
        {
            public ScanProbe(ICoreDeviceModel model) : base(model)
            {
            }

            /// <summary>
            /// Progress reports are ignored, and a fresh token is never cancelled, so the scan
            /// covers every active range.
            /// </summary>
            public FdtList<DeviceScanInfo> Run(string channelId) =>
                Scan(channelId, new ScanRequest(), (p, s) => { }, new DtmOperationCancellationToken());
        }
    }
}
