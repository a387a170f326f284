/*
 * Tests the device communication layer. A Modbus TCP controller talks to an in-process slave, and
 * also to raw TCP listeners that break off their replies or keep answering busy. A system bus DTM
 * host goes online, uploads and downloads module parameters, and reads and writes through the
 * Begin/End data API, including a module that has dropped its connection. The last test
 * round-trips CBX and system bus message types through DataContractSerializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt;
using FieldDevices;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Implementations;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Communication;
using Telsarel.Datatypes.URSystemBus.Network;
using Xunit;

namespace Telsarel.Core.Tests
{
    public class CommunicationTests
    {
        [Fact]
        public void ModbusTcpControllerTalksToTheSlaveOverItsOwnTcpClient()
        {
            // The slave has unit id 1, with one holding register and one identification object
            // preset.
            var device = new ModbusRegisterDevice(1);
            device.HoldingRegisters[0x0100] = 0x1234;
            device.IdentificationObjects[0x01] = "UR20-FBC";
            using (var slave = new ModbusTcpSlave(device))
            {
                // Runs with a request timeout of 2 and a single retry.
                var controller = new CoreModbusTcpCommunicationController { CommunicationRequestTimeOut = 2, CommunicationRetryCount = 1 };
                var client = controller.TcpConnect(new ModbusDeviceTcpAddress("127.0.0.1") { TcpPort = slave.Port });
                Assert.NotNull(client);
                // transactionId is passed by ref through all three requests, and the assertion at
                // the end expects 3 after starting from 0.
                ushort transactionId = 0;

                var read = (ModbusReadHoldingRegistersResponse)controller.HandleCommunicationRequests(
                    new ModbusReadHoldingRegistersRequest { StartAddress = 0x0100, Quantity = 1 }, client, 1, ref transactionId);
                Assert.Equal(new ushort[] { 0x1234 }, read.RegisterValues);

                // Writing 7 and 8 from 0x0200 puts the 8 into register 0x0201.
                controller.HandleCommunicationRequests(
                    new ModbusWriteMultipleRegistersRequest { OutputAddress = 0x0200, RegisterValues = new ushort[] { 7, 8 } }, client, 1, ref transactionId);
                Assert.Equal(8, device.HoldingRegisters[0x0201]);

                var identification = (ModbusReadDeviceIdentificationResponse)controller.HandleCommunicationRequests(
                    new ModbusReadDeviceIdentificationRequest { ReadDeviceIdCode = 1, ObjectId = 1 }, client, 1, ref transactionId);
                // The identification object's bytes are decoded as ASCII to compare with the
                // preset string.
                Assert.Equal("UR20-FBC", System.Text.Encoding.ASCII.GetString(identification.ModbusIdentificationObjects.Single().ObjectValue));
                Assert.Equal(3, transactionId);
                controller.TcpDisConnect(client);
            }
        }

        [Fact]
        public void ModbusTcpControllerGivesUpOnASlaveThatClosesMidReplyOrStaysBusy()
        {
            // Each slave answers a read request (12 bytes) with: part of the MBAP header, or the header
            // and part of its frame, and then closes the connection; or "slave device busy" every time.
            var answers = new (Func<byte[], byte[]> Reply, bool StaysOpen)[]
            {
                (request => request.Take(3).ToArray(), false),
                (request => request.Take(8).ToArray(), false),
                (request => request.Take(4).Concat(new byte[] { 0, 3, request[6], (byte)(request[7] | 0x80), 6 }).ToArray(), true),
            };
            // The 12-byte request is a 7-byte MBAP header plus a 5-byte read frame. So 3 bytes
            // stop inside the header, 8 bytes give the header and one frame byte, and the third
            // reply copies bytes 0 to 3, sets the length field to 3, and returns byte 6 and byte 7
            // with its top bit set, followed by 6.
            foreach (var answer in answers)
            {
                // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
                // when connecting.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // The fake slave accepts a single connection and reads whole 12-byte requests. It
                // replies once and closes unless StaysOpen is set. Its loop ends when ReadFully
                // reports that the client has closed.
                var slave = Task.Run(() =>
                {
                    using (var connection = listener.AcceptTcpClient())
                    {
                        var stream = connection.GetStream();
                        var request = new byte[12];
                        while (ReadFully(stream, request))
                        {
                            var reply = answer.Reply(request);
                            stream.Write(reply, 0, reply.Length);
                            if (!answer.StaysOpen)
                                break;
                        }
                    }
                });
                var controller = new CoreModbusTcpCommunicationController { CommunicationRequestTimeOut = 2, CommunicationRetryCount = 2 };
                var client = controller.TcpConnect(new ModbusDeviceTcpAddress("127.0.0.1") { TcpPort = ((IPEndPoint)listener.LocalEndpoint).Port });
                // The call runs on its own task so that a hanging controller fails the 15-second
                // wait instead of blocking the test.
                var call = Task.Run(() =>
                {
                    ushort transactionId = 0;
                    return controller.HandleCommunicationRequests(new ModbusReadHoldingRegistersRequest { StartAddress = 0x0100, Quantity = 1 }, client, 1, ref transactionId);
                });

                Assert.True(call.Wait(15000), "the request did not end");
                // The controller gives up by returning null rather than throwing.
                Assert.Null(call.Result);
                controller.TcpDisConnect(client);
                // Waits up to 5 s for the fake slave to notice the disconnect and end, then stops
                // the listener.
                slave.Wait(5000);
                listener.Stop();
            }
        }

        /// <summary>
        /// NetworkStream.Read may return fewer bytes than asked for, so reads repeat until the
        /// buffer is full. It returns false as soon as a read returns 0, which means the peer
        /// closed, even if the buffer is only partly filled.
        /// </summary>
        private static bool ReadFully(NetworkStream stream, byte[] buffer)
        {
            var count = 0;
            while (count < buffer.Length)
            {
                var read = stream.Read(buffer, count, buffer.Length - count);
                if (read == 0)
                    return false;
                count += read;
            }
            return true;
        }

        [Fact]
        public void SystemBusCommunicationUploadsAndDownloadsModuleParameters()
        {
            // The station in slot 3 holds module data as strings, and Setpoint starts at "6".
            var station = new SystemBusStation { Slot = 3 };
            station.ModuleData["TypeCode"] = "100";
            station.ModuleData["Setpoint"] = "6";
            station.ModuleData["Mode"] = "1";
            var systemBus = new BusCategory(SystemBusInfo.ProtocolId, SystemBusInfo.ProtocolName, BusCategory.CategoryType.Slave);
            var moduleType = new DeviceTypeConfiguration(DeviceTypeCategory.Module,
                new IdentityInfo(Guid.NewGuid().ToString(), "UR20 module", "Telsarel", "1.0"), new DatasetFormatId(Guid.NewGuid()),
                systemBus, CommunicationCapability.Online, new DeviceClassification(DeviceClassification.ClassificationId.Measurement));
            var host = new TestDtmHost(station, communication: new CoreURSystemBusCommunication(), deviceType: moduleType);
            host.Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(systemBus);
            var address = new AddressInfo(SystemBusInfo.ProtocolId);
            // The system bus address 3 matches the station's slot.
            address.DeviceAddresses.Add(new DeviceAddress<SystemBusDeviceAddress>(0, new SystemBusDeviceAddress(3)));
            host.Model.NetworkData.SetAddressInfo(address);

            Assert.True(host.GoOnline());
            // The upload copies the module's Setpoint into the instance data source.
            host.Upload();
            var stored = host.Model.InstanceDataSource.ReadData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", null } })).Result;
            Assert.Equal("6", stored["Setpoint"]);
            // Starts a Begin call with a callback that completes a TaskCompletionSource with
            // AsyncState, then waits up to 5 s for it. This checks that the callback fires and
            // carries the state object passed as the last argument.
            Func<Func<AsyncCallback, IAsyncResult>, object> stateOf = begin =>
            {
                var read = new TaskCompletionSource<object>();
                begin(ar => read.SetResult(ar.AsyncState));
                Assert.True(read.Task.Wait(5000));
                return read.Task.Result;
            };
            Assert.Equal("device", stateOf(done => host.Model.DeviceData.BeginRead(new FdtList<ReadRequest>(new ReadRequest("Setpoint")), null, done, "device")));
            Assert.Equal("instance", stateOf(done => host.Model.InstanceData.BeginRead(new FdtList<ReadRequest>(new ReadRequest("Setpoint")), null, done, "instance")));

            // A write with an unknown id after a known one fails and leaves the known value as it was.
            var writeRequests = new FdtList<WriteRequest>(new WriteRequest("Setpoint", new StringValue("9")), new WriteRequest("Unknown", new StringValue("9")));
            // The batch fails as a whole, so EndWrite returns null and Setpoint keeps "6" even
            // though it came first.
            Assert.Null(host.Model.DeviceData.EndWrite(host.Model.DeviceData.BeginWrite(writeRequests, null, null, null)));
            Assert.Equal("6", host.Model.CoreData.CoreDataProperties["Setpoint"].Value);

            // The download carries the instance value 11 into the station's module data.
            host.Model.InstanceDataSource.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", "11" } })).Wait();
            host.Download();
            Assert.Equal("11", station.ModuleData["Setpoint"]);
        }

        [Fact]
        public void ADownloadTheModuleDoesNotTakeFailsAndLeavesTheDatasetUnequal()
        {
            var station = new SystemBusStation { Slot = 3 };
            station.ModuleData["TypeCode"] = "100";
            var systemBus = new BusCategory(SystemBusInfo.ProtocolId, SystemBusInfo.ProtocolName, BusCategory.CategoryType.Slave);
            var moduleType = new DeviceTypeConfiguration(DeviceTypeCategory.Module,
                new IdentityInfo(Guid.NewGuid().ToString(), "UR20 module", "Telsarel", "1.0"), new DatasetFormatId(Guid.NewGuid()),
                systemBus, CommunicationCapability.Online, new DeviceClassification(DeviceClassification.ClassificationId.Measurement));
            var host = new TestDtmHost(station, communication: new CoreURSystemBusCommunication(), deviceType: moduleType);
            host.Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(systemBus);
            var address = new AddressInfo(SystemBusInfo.ProtocolId);
            address.DeviceAddresses.Add(new DeviceAddress<SystemBusDeviceAddress>(0, new SystemBusDeviceAddress(3)));
            host.Model.NetworkData.SetAddressInfo(address);
            Assert.True(host.GoOnline());

            // The module drops the connection, so it answers the write with an error.
            station.EndDisconnect(station.BeginDisconnect(null, host.Communication.DisconnectRequest, null, null, null));
            // The current value is kept so the assertion after the failed write can show it did
            // not change.
            var setpoint = host.Model.CoreData.CoreDataProperties["Setpoint"].Value;
            // Both the write and the read return null instead of throwing.
            Assert.Null(host.Model.DeviceData.EndWrite(host.Model.DeviceData.BeginWrite(new FdtList<WriteRequest>(new WriteRequest("Setpoint", new StringValue("9"))), null, null, null)));
            Assert.Equal(setpoint, host.Model.CoreData.CoreDataProperties["Setpoint"].Value);
            Assert.Null(host.Model.DeviceData.EndRead(host.Model.DeviceData.BeginRead(new FdtList<ReadRequest>(new ReadRequest("Setpoint")), null, null, null)));
            host.Model.InstanceDataSource.WriteData(new CoreParameterDataIdValue(new Dictionary<string, string> { { "Setpoint", "11" } })).Wait();

            // The download throws, and the device data is then not marked as Datasetequal.
            Assert.ThrowsAny<Exception>(() => host.Download());
            Assert.NotEqual(ModificationInDevice.Datasetequal, ((CoreDeviceData)host.Model.DeviceData).ModifiedInDevice);
        }

        [Fact]
        public void CbxAndSystemBusMessagesRoundTripThroughTheDataContractSerializer()
        {
            var reference = Guid.NewGuid();
            // Timeout is compared as 500u, an unsigned value.
            var cbx = RoundTrip(new CbxModbusTransactionRequest { Id = "Setpoint", CommunicationReference = reference, Data = new byte[] { 1, 3, 0, 16, 0, 1 }, Timeout = 500 });
            Assert.Equal(new byte[] { 1, 3, 0, 16, 0, 1 }, cbx.Data);
            Assert.Equal(reference, cbx.CommunicationReference);
            Assert.Equal(500u, cbx.Timeout);

            // A response created with the reference keeps its text Data unchanged through the
            // round trip.
            var text = RoundTrip(new CbxTransactionResponse(reference) { Id = "Mode", Data = "010302000185B8" });
            Assert.Equal("010302000185B8", text.Data);

            var read = RoundTrip(new SystemBusCyclicModuleDataReadResponse { Group = "ModuleParameter", parameterIdValues = new Dictionary<string, string> { { "Setpoint", "6" } } });
            Assert.Equal("6", read.parameterIdValues["Setpoint"]);

            var write = RoundTrip(new SystemBusIoLinkCallAcyclicWriteRequest { Port = 2, DevIndex = 3, SubIndex = 4, Data = new byte[] { 9 } });
            Assert.Equal((byte)4, write.SubIndex);
            // A system bus address of 3 prints as "03" after the round trip.
            Assert.Equal("03", RoundTrip(new SystemBusDeviceAddress(3)).ToString());

            var parameters = new List<KeyValuePair<string, (string, string)>> { new KeyValuePair<string, (string, string)>("Setpoint", ("6", "ModuleParameter")) };
            // The grouping key is Item2 of each tuple. Each group becomes a
            // SystemBusParameterIdGroup, and both the key and the tuple value must survive
            // serialization.
            var group = RoundTrip(new SystemBusCyclicModuleDataReadRequest { RequestParameterIdGroupValue = parameters.GroupBy(p => p.Value.Item2, (key, g) => new SystemBusParameterIdGroup(key, g)).ToList() }).RequestParameterIdGroupValue.Single();
            Assert.Equal("ModuleParameter", group.Key);
            Assert.Equal(("6", "ModuleParameter"), group.Single(p => p.Key == "Setpoint").Value);
        }

        /// <summary>
        /// The serializer is built for the static type T. The object is written to a memory stream,
        /// which is rewound so ReadObject starts from the beginning.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
