/*
 * xUnit tests that drive the CBX200 DTM through its child communication channel. Most tests build
 * a DTM with Host.CreateDtm, point its stored COMPortNumber parameter at a CbxAdapter in front of
 * a ModbusRegisterDevice, and register one child in the child list. They then connect, transact,
 * scan or report through the channel's Begin/End pairs. The private helpers at the end chain those
 * pairs synchronously: CreateDtmWithChild comes first, and Connect returns the communication
 * reference that Transact and disconnect need. Assertions check both the DTM's state (port open,
 * connection count, child serial number) and the simulated device's registers.
 */
using System;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Devices.CbxAdapter;
using Fdt;
using FieldDevices;
using SydaRio.DtmManager.Custom;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Telsarel.CBX200.Dtm;
using Telsarel.CBX200.Dtm.Shared;
using Telsarel.CBX200.Dtm.Shared.Messages;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Datatypes.Cbx.Network;
using Xunit;

namespace Telsarel.CBX200.Tests
{
    public class Cbx200Tests
    {
        [Fact]
        public void CatalogueEntryIsTheDeviceModelOfferingTheCbxChannel()
        {
            // Single throws unless exactly one type in the DTM assembly carries
            // DtmDeviceModelAttribute on itself, so a second model type fails the test before the
            // equality check.
            var model = typeof(DeviceModel).Assembly.GetTypes().Single(t => t.IsDefined(typeof(DtmDeviceModelAttribute), false));
            var dtm = Host.CreateDtm();

            // Channels is cast to the concrete ChannelController to reach its channels by id.
            // Assert.Equal on sequences also checks order, so the CBX protocol must come before
            // the CBX Modbus protocol.
            var channel = ((ChannelController)dtm.DtmComponent.Channels).CommunicationChannels[Constants.CbxChannelId];
            Assert.Equal(typeof(DeviceModel), model);
            Assert.Equal(new[] { Constants.CbxProtocolId, Constants.CbxModbusProtocolId }, channel.BusCategories.Select(b => b.ProtocolId));
        }

        [Fact]
        public void InitialiseSetsUpPortConfigurationAndIdentificationList()
        {
            var dtm = Host.CreateDtm();

            // A new dataset stores COM5, so every test that talks to a device first overwrites it
            // with the adapter's port name.
            Assert.Equal("COM5", ComPort(dtm).GetValue());
            Assert.Equal(8, ((Cynorix.Dtm.CommonComponent.Infrastructure.FunctionController)dtm.DtmComponent.Functions).Functions.DefaultFunctionId);
            // The identification table is looked up under the same product name that the tests
            // register children with and that the test frame reports.
            Assert.NotNull(new DeviceIdentificationInformationDetails().GetDeviceIdentificationInformationForDevice("MODBUS-RTU-DEVICE"));
        }

        [Fact]
        public void ConnectOpensTheStoredPortAndDisconnectClosesIt()
        {
            // The using block disposes the adapter even when an assertion throws.
            using (var adapter = new CbxAdapter(new ModbusRegisterDevice(1)))
            {
                // CbxDeviceAddress registers the child for the raw CBX protocol. The Modbus test
                // passes a ModbusDeviceSerialAddress instead.
                var dtm = CreateDtmWithChild(adapter, new CbxDeviceAddress(), out var child);

                // Connecting opens the port taken from the dataset. One connect is expected to
                // give a ConnectionCount of 1.
                var reference = Connect(dtm, new CbxConnectRequest(child, "cbx"));
                Assert.True(dtm.SerialPortAccessor.IsComPortOpen());
                Assert.Equal(1, dtm.ConnectionCount);

                var channel = dtm.ChildCommunicationChannel.Communication;
                // The disconnect names the reference returned by the connect. The port is expected
                // to be closed afterwards, so the port's open state follows the connection.
                channel.EndDisconnect(channel.BeginDisconnect(Constants.CbxChannelId, new CbxDisconnectRequest(reference, false), null, null, null));
                Assert.False(dtm.SerialPortAccessor.IsComPortOpen());
            }
        }

        [Fact]
        public void CbxTransactionCarriesRawBytesToTheDeviceAndBack()
        {
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[5] = 0x1234;
            // Register 1 is filled as well, because the serial-number assertion below depends on
            // device content beyond the register this request reads.
            device.HoldingRegisters[1] = 0x0042;
            using (var adapter = new CbxAdapter(device))
            {
                var dtm = CreateDtmWithChild(adapter, new CbxDeviceAddress(), out var child);
                var reference = Connect(dtm, new CbxConnectRequest(child, "cbx"));

                // Read holding register 5 of unit 1 (RTU frame with its CRC); the answer is 7 bytes.
                var request = new CbxTransactionRequest { Id = "1", Data = "010300050001940B", ResponseLength = 7, Timeout = 1000 };
                // The cast throws if the channel answers a CBX request with any other response
                // type.
                var response = (CbxTransactionResponse)Transact(dtm, reference, request);

                // A null ErrorInformation means the device answered. The data is compared only by
                // prefix, so the reply's trailing bytes are not checked.
                Assert.Null(response.ErrorInformation);
                Assert.StartsWith("0103021234", response.Data);
                // The first transaction checked the device's identity and kept its serial number.
                Assert.StartsWith("01030400420000", dtm.ChildList.GetChildDtmInfo(child).SerialNumber);
            }
        }

        [Fact]
        public void MultiTransactionKeepsEachReplyInItsRequestsPlace()
        {
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[5] = 0x1234;
            using (var adapter = new CbxAdapter(device))
            {
                var dtm = CreateDtmWithChild(adapter, new CbxDeviceAddress(), out var child);
                var reference = Connect(dtm, new CbxConnectRequest(child, "cbx"));

                // Read holding register 5 of unit 2 (no such device: no reply), then of unit 1.
                var request = new CbxMultiTransactionRequest { Id = "1", Data = new[] { "0203000500019438", "010300050001940B" }, ResponseLength = 0, Timeout = 300 };
                var response = (CbxMultiTransactionResponse)Transact(dtm, reference, request);

                // Each request keeps its slot in the answer. The unit that stays silent yields an
                // empty string instead of being dropped, so index 1 still holds unit 1's reply.
                Assert.Equal(2, response.Data.Length);
                Assert.Equal("", response.Data[0]);
                Assert.StartsWith("0103021234", response.Data[1]);
            }
        }

        [Fact]
        public void ModbusTransactionsGoThroughTheRtuMaster()
        {
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[5] = 0x1234;
            using (var adapter = new CbxAdapter(device))
            {
                var dtm = CreateDtmWithChild(adapter, new ModbusDeviceSerialAddress(1), out var child);
                // The connect names the CBX Modbus protocol and unit 1, so typed Modbus requests
                // are accepted on this reference instead of raw frames.
                var reference = Connect(dtm, new ModbusConnectRequest(child, Constants.CbxModbusProtocolId, new ModbusDeviceSerialAddress(1)));

                // Typed read and write requests are used here, so the test builds no frame bytes
                // itself.
                var read = (ModbusReadHoldingRegistersResponse)Transact(dtm, reference, new ModbusReadHoldingRegistersRequest(5, 1) { Id = "1" });
                Transact(dtm, reference, new ModbusWriteSingleRegisterRequest(6, 0x0777) { Id = "2" });

                Assert.Equal(new ushort[] { 0x1234 }, read.RegisterValues);
                // The write is checked on the simulated device itself, not by reading it back
                // through the DTM.
                Assert.Equal(0x0777, device.HoldingRegisters[6]);
            }
        }

        [Fact]
        public void ScanFindsTheModbusDeviceBehindTheCable()
        {
            using (var adapter = new CbxAdapter(new ModbusRegisterDevice(1)))
            {
                var dtm = Host.CreateDtm();
                // There is no child and no connection, so the scan itself has to use the port
                // named in the dataset.
                ComPort(dtm).SetValue(adapter.PortName);
                var scanning = dtm.ChildCommunicationChannel.Scanning;

                // The progress callback does nothing. The result is taken only from
                // EndScanRequest.
                var found = scanning.EndScanRequest(scanning.BeginScanRequest(Constants.CbxChannelId,
                    new ScanRequest { ProtocolId = Constants.CbxModbusProtocolId }, (p, s) => { }, null, null));

                // Single fails unless exactly one device answered. The entry is cast to its
                // Modbus-specific scan info to read the product name.
                var device = ((Cynorix.Dtm.DeviceScanInfo<Cynorix.Dtm.Modbus.ModbusDeviceScanInfo>)found.Single()).ProtocolSpecificInfo;
                Assert.Equal("MODBUS-RTU-DEVICE", device.ProductName);
                // A scan started without a connection leaves the port closed when it ends.
                Assert.False(dtm.SerialPortAccessor.IsComPortOpen());
            }
        }

        [Fact]
        public void ScanWhileConnectedLeavesTheConnectionOpen()
        {
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[5] = 0x1234;
            using (var adapter = new CbxAdapter(device))
            {
                var dtm = CreateDtmWithChild(adapter, new CbxDeviceAddress(), out var child);
                var reference = Connect(dtm, new CbxConnectRequest(child, "cbx"));
                var scanning = dtm.ChildCommunicationChannel.Scanning;

                var found = scanning.EndScanRequest(scanning.BeginScanRequest(Constants.CbxChannelId,
                    new ScanRequest { ProtocolId = Constants.CbxModbusProtocolId }, (p, s) => { }, null, null));

                // While a connection holds the port, the scan returns null instead of a device
                // list. The port stays open, and the transaction that follows still works.
                Assert.Null(found);
                Assert.True(dtm.SerialPortAccessor.IsComPortOpen());
                var response = (CbxTransactionResponse)Transact(dtm, reference, new CbxTransactionRequest { Id = "1", Data = "010300050001940B", ResponseLength = 7, Timeout = 1000 });
                Assert.StartsWith("0103021234", response.Data);
            }
        }

        [Fact]
        public void PortAvailabilityGoesToTheUiAndAnUnlistedStoredPortIsReplaced()
        {
            var dtm = Host.CreateDtm();
            // What the WMI plug watcher (Windows only) raises when the adapter list changes.
            var changed = (MulticastDelegate)typeof(SerialPortAccess).GetField("CbxComPortAvailabilityChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dtm.SerialPortAccessor);

            // The stored COM5 is not among the listed ports, so the DTM is expected to switch to
            // the first one listed.
            changed.DynamicInvoke(new System.Collections.Generic.List<string> { "/dev/ttyUSB3", "/dev/ttyUSB4" });

            // SentEvents records what the DTM sent to its UI. Each of the two event types must
            // appear exactly once.
            var events = ((FunctionController)dtm.DtmComponent.Functions).SentEvents;
            Assert.Equal(new[] { "/dev/ttyUSB3", "/dev/ttyUSB4" }, events.OfType<CbxComPortAvailabilityChanged>().Single().ComPorts);
            Assert.Equal("/dev/ttyUSB3", events.OfType<SelectedComPortChanged>().Single().SelectedPort);
            Assert.Equal("/dev/ttyUSB3", ComPort(dtm).GetValue());
        }

        [Fact]
        public void ReportNamesTheOpenPortAndTheChildren()
        {
            using (var adapter = new CbxAdapter(new ModbusRegisterDevice(1)))
            {
                var dtm = CreateDtmWithChild(adapter, new CbxDeviceAddress(), out var child);
                Connect(dtm, new CbxConnectRequest(child, "cbx"));
                // Each run writes into its own new folder under the temp path.
                var folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")));
                var reporting = dtm.Reporting;

                // The report is generated for function id 3 into the folder given as a URI. The
                // returned name is combined with the folder to open the file.
                var file = reporting.EndGenerateReport(reporting.BeginGenerateReport(3, new Uri(folder.FullName), null, null, null));

                var report = System.IO.File.ReadAllText(System.IO.Path.Combine(folder.FullName, file));
                // The open port and the child's product name each appear as their own paragraph.
                Assert.Contains("<p>" + adapter.PortName + "</p>", report);
                Assert.Contains("<p>MODBUS-RTU-DEVICE</p>", report);
                folder.Delete(true);
            }
        }

        [Fact]
        public void ReportIsWellFormedXhtml()
        {
            using (var adapter = new CbxAdapter(new ModbusRegisterDevice(1)))
            {
                var dtm = CreateDtmWithChild(adapter, new CbxDeviceAddress(), out var child);
                Connect(dtm, new CbxConnectRequest(child, "cbx"));
                var folder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N")));
                var reporting = dtm.Reporting;

                var file = reporting.EndGenerateReport(reporting.BeginGenerateReport(3, new Uri(folder.FullName), null, null, null));

                // Ignoring DTD processing lets a DOCTYPE declaration pass without the reader
                // throwing. XDocument.Load still fails on anything that is not well-formed XML.
                var settings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore };
                using (var reader = System.Xml.XmlReader.Create(System.IO.Path.Combine(folder.FullName, file), settings))
                {
                    var report = System.Xml.Linq.XDocument.Load(reader);
                    // Only the local name is compared, so an XHTML namespace on the root element
                    // is allowed.
                    Assert.Equal("html", report.Root.Name.LocalName);
                }
                folder.Delete(true);
            }
        }

        [Fact]
        public void ChildListIsSavedWithTheDatasetAndLoadedBack()
        {
            var dtm = Host.CreateDtm();
            var child = Guid.NewGuid();
            dtm.ChildList.Add(new CustomChildDtmInfo<ProtocolDeviceAddress>(child, Constants.CbxChannelId, new ModbusDeviceSerialAddress(1), "MODBUS-RTU-DEVICE"));
            // SaveWithTransaction stores the child list in the component's dataset. A second
            // DeviceModel initialised on the same component as Loaded must read it back.
            dtm.ChildList.SaveWithTransaction();

            var loaded = new DeviceModel();
            loaded.Initialize(dtm.DtmComponent, Cynorix.Dtm.CommonComponent.Contract.DatasetState.Loaded, null, null);

            Assert.Equal("MODBUS-RTU-DEVICE", loaded.ChildList.GetChildDtmInfo(child).ProductName);
        }

        /// <summary>
        /// Looks up the offline parameter that holds the stored COM port. The cast throws if that
        /// parameter is of another kind.
        /// </summary>
        private static OfflineValueParameter ComPort(DeviceModel dtm) =>
            (OfflineValueParameter)dtm.OfflineDataset.ParameterAccess.GetParameter("COMPortNumber");

        /// <summary>
        /// Builds a DTM whose stored port is the adapter's and adds one child on the CBX channel
        /// with the given address. The child is registered under the product name the frame and the
        /// identification table use.
        /// </summary>
        private static DeviceModel CreateDtmWithChild(CbxAdapter adapter, ProtocolDeviceAddress address, out Guid child)
        {
            var dtm = Host.CreateDtm();
            ComPort(dtm).SetValue(adapter.PortName);
            child = Guid.NewGuid();
            dtm.ChildList.Add(new CustomChildDtmInfo<ProtocolDeviceAddress>(child, Constants.CbxChannelId, address, "MODBUS-RTU-DEVICE"));
            return dtm;
        }

        /// <summary>
        /// Connects synchronously by ending the Begin call at once, and returns the communication
        /// reference that later transactions and the disconnect must name.
        /// </summary>
        private static Guid Connect(DeviceModel dtm, ConnectRequest request)
        {
            var channel = dtm.ChildCommunicationChannel.Communication;
            return channel.EndConnect(channel.BeginConnect(Constants.CbxChannelId, request, null, null, null, null)).CommunicationReference;
        }

        /// <summary>
        /// Sends the request as a one-item list and returns its only response. Single throws if the
        /// channel answers with any other number of responses.
        /// </summary>
        private static TransactionResponse Transact(DeviceModel dtm, Guid reference, TransactionRequest request)
        {
            var channel = dtm.ChildCommunicationChannel.Communication;
            return channel.EndCommunicationRequest(channel.BeginCommunicationRequest(Constants.CbxChannelId, new FdtList<TransactionRequest>(request), reference, null, null, null)).Single();
        }
    }
}
