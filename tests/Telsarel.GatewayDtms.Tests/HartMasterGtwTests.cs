/*
 * Exercises the HART gateway module DTM on a simulated system bus station. It covers the catalogue
 * entries, the four channels, the station monitor that decodes per-channel device records, HART
 * commands tunnelled to a channel's port, and the channel scan. Online puts the model in slot 1 of
 * a SystemBusStation, sets its bus address and waits for the connect signal. The station's acyclic
 * data and device callback answer the module's reads. ScanProbe reaches the protected scan of
 * ChildScanning directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Communication.Hart;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Hart;
using Fdt;
using FieldDevices;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Dtm;
using Telsarel.Datatypes.URSystemBus.Network;
using Telsarel.HartMasterGtw.Dtm.Configuration;
using Telsarel.HartMasterGtwDtm.Dtm;
using Xunit;

namespace Telsarel.GatewayDtms.Tests
{
    public class HartMasterGtwTests
    {
        [Fact]
        public void CatalogueListsBothModuleTypesOnTheSystemBusWithHartChildren()
        {
            var configuration = new DtmConfiguration();
            configuration.Initialize(null, null, null);

            // Both device types come back in catalogue order. Only the first one's ident is
            // checked: a single entry keyed by the system bus protocol.
            var types = configuration.GetDeviceTypes(null).Cast<Cynorix.Dtm.CommonComponent.Contract.Configuration.DeviceTypeConfiguration>().ToList();
            Assert.Equal(new[] { "UR20-4AI-I-HART-16-DIAG", "UR20-4AI-I-HART-ISO-16" }, types.Select(t => t.Identity.Name));
            var ident = (SystemBusDeviceIdentInfo)types[0].DeviceIdentInfos.Single().Value.ProtocolIdentInfo;
            Assert.Equal(SystemBusInfo.ProtocolId, types[0].DeviceIdentInfos.Single().Key.ProtocolId);
            Assert.Equal("UR20-4AI-I-HART-16-DIAG", ident.DeviceTypeId.Value);
        }

        [Fact]
        public void InitialiseOffersFourHartChannelsAndPublishesTheBusMapping()
        {
            var host = new DtmHost<DeviceModel>(new DtmConfiguration());

            // These ids are the names used to connect and scan. As the other tests set it up,
            // "HART Ch 0" answers on port 1 and "HART Ch 1" on port 2.
            Assert.Equal(new[] { "HART Ch 0", "HART Ch 1", "HART Ch 2", "HART Ch 3" }, host.Channels.Channels.Select(c => c.ChannelId));
            Assert.True(host.Model.ChildCommunicationChannel.UseSequentialCommunication);
            // Function 7 is the station monitor page that the next test drives.
            Assert.IsType<HartDeviceDataMonitorMessageUiHandler>(host.Model.FunctionMessageHandlers[7]);
        }

        [Fact]
        public void StationMonitorDecodesThe33ByteRecordsOfEachChannel()
        {
            var station = new SystemBusStation { Slot = 1 };
            // Each port gets five records of 33 bytes (165 in all), so record 2 starts at offset
            // 66.
            var records = new byte[165];
            // record 2 of channel 1: short address 5, long address 26-A1-11-22-33, status 0x40 0x00,
            // current 12.5 mA, PV 3.25 in unit 32 (degC), communication status 1 (online)
            IList<byte> r = records.AsSpanAt(2 * 33);
            // As filled here, bytes 0–5 are the short and long address, 6–7 the status, 8–11 the
            // current, 12 the unit, 13–16 the PV and 32 the communication status.
            r[0] = 5; r[1] = 0x26; r[2] = 0xA1; r[3] = 0x11; r[4] = 0x22; r[5] = 0x33; r[6] = 0x40;
            BigEndian(12.5f).CopyTo(records, 2 * 33 + 8);
            records[2 * 33 + 12] = 32;
            BigEndian(3.25f).CopyTo(records, 2 * 33 + 13);
            records[2 * 33 + 32] = 1;
            // The key is (port, 255, 1). The other three ports get all-zero blocks, so every
            // channel has data to read.
            station.AcyclicData[(2, 255, 1)] = records;             // channel 1 is port 2
            for (byte port = 1; port <= 4; port++)
                if (port != 2) station.AcyclicData[(port, 255, 1)] = new byte[165];
            var host = Online(station);

            // This is the monitor's read topic with no payload. The single answer carries either
            // the decoded rows or an error text.
            var response = host.Model.FunctionMessageHandlers[7].HandleMessage(new[] { new CoreRequestMessage(Topics.ReadStationDataTopic, null) }).Single();

            Assert.Equal(string.Empty, response.Error);
            // Single shows that only the filled record yields a row and the all-zero records yield
            // none.
            var row = ((CoreStationData)response.Payload).StationDeviceDataInfo.Single();
            Assert.EndsWith(" 1", row.DevDataInfo1.Group);
            Assert.Equal("05", row.DevDataInfo1.Value);
            // The long address is shown as hyphenated hex of bytes 1–5.
            Assert.Equal("26-A1-11-22-33", row.DevDataInfo2.Value);
            Assert.Equal(12.5f.ToString(), row.DevDataInfo4.Value);
            Assert.Equal(3.25f.ToString(), row.DevDataInfo5.Value);
            // Invalid stays false because the communication status byte is 1.
            Assert.False(row.DevDataInfo9.Invalid);                // status 1: online
        }

        [Fact]
        public void HartCommandIsTunnelledAsIoLinkCallsToTheChannelsPort()
        {
            // Command 1 of the device at short address 3 on channel 0 (port 1): status 0x00 0x40, unit 32, PV 3.25.
            var reply = new byte[] { 0x86, 0, 0, 0, 0, 0, 1, 7, 0x00, 0x40, 32 }.Concat(BitConverter.GetBytes(3.25f)).ToArray();
            // The callback answers only command 1 on port 1 at index 3, the device's short
            // address. Every other call gets null.
            var station = new SystemBusStation { Slot = 1, AcyclicDevices = (port, index, command, data) => port == 1 && index == 3 && command == 1 ? reply : null };
            var host = Online(station);
            var channel = host.Model.CoreChildCommunication;
            var child = Guid.NewGuid();
            var address = new HartDeviceAddress(3, "TT101", "ltag", HartDeviceAddress.AddressingModeSelection.ShortAddress, null);
            // Connect binds the child's system tag to short address 3 on "HART Ch 0". The request
            // below is sent under the same tag.
            channel.EndConnect(channel.BeginConnect("HART Ch 0", new HartConnectRequest { DtmSystemTag = child, Address = address }, null, null, null, null));

            var response = (HartTransactionResponse)channel.EndCommunicationRequest(channel.BeginCommunicationRequest("HART Ch 0",
                new FdtList<TransactionRequest>(new HartTransactionRequest { CommandNumber = 1, CommunicationData = new byte[0] }), child, null, null, null)).Single();

            Assert.Equal(1, response.CommandNumber);
            // The first ten bytes of the port's reply are dropped, so the HART data returned
            // starts at unit byte 32, followed by the four PV bytes.
            Assert.Equal(reply.Skip(10).ToArray(), response.CommunicationData);
        }

        [Fact]
        public void ScanOfAHartChannelListsTheDevicesTheModuleFound()
        {
            // The module's scan state (index 255) after the scan: completed, last address 15, one device found.
            var found = new byte[] { 2, 15, 0, 1, 5, 0x26, 0xA1, 0x11, 0x22, 0x33 }.Concat(System.Text.Encoding.ASCII.GetBytes("TT101   ")).ToArray();
            // Only port 2 at index 255 answers, so channel 1 is the only one with a device. The
            // scan reads byte 4 as the short address and bytes 5 and 6 as manufacturer and device
            // type.
            var station = new SystemBusStation { Slot = 1, AcyclicDevices = (port, index, sub, data) => port == 2 && index == 255 ? found : null };
            var host = Online(station);

            // Run bypasses the core's scan request. Its single entry is cast to the HART form of
            // the scan info.
            var scanned = ((DeviceScanInfo<HartDeviceScanInfo>)new ScanProbe(host.Model).Run("HART Ch 1").Single()).ProtocolSpecificDeviceScanInfo;

            Assert.Equal(0x26, scanned.ManufacturerIdentificationCode);
            Assert.Equal(0xA1, scanned.DeviceTypeCode);
            Assert.Equal(5, ((HartDeviceAddress)scanned.Address).ShortAddress);
        }

        /// <summary>The HART module DTM in slot 1 of the station, online.</summary>
        private static DtmHost<DeviceModel> Online(SystemBusStation station)
        {
            var host = new DtmHost<DeviceModel>(new DtmConfiguration());
            // The parent channel links the model to the station through a runtime parent
            // communication labelled "Slot".
            host.Component.ParentCommunicationChannel = new ParentCommunicationChannel(new RuntimeParentCommunication(host.RuntimeInformation, station, "Slot"));
            // The module is a slave on the system bus at address 1, which matches the slot the
            // station is built with.
            host.Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(new BusCategory(SystemBusInfo.ProtocolId, SystemBusInfo.ProtocolName, BusCategory.CategoryType.Slave));
            var address = new AddressInfo(SystemBusInfo.ProtocolId);
            address.DeviceAddresses.Add(new DeviceAddress<SystemBusDeviceAddress>(0, new SystemBusDeviceAddress(1)));
            host.Model.NetworkData.SetAddressInfo(address);
            // A short timeout keeps any unanswered request from holding up the test for long.
            host.Model.CoreDeviceCommunication.CommunicationRequestTimeOut = 2;
            ((Cynorix.Dtm.CommonComponent.Contract.ICommunicationController)host.Model.CoreDeviceCommunication).StartCommunication(ConnectMode.Normal);
            // The connect is awaited through its signal for at most 10000 ms, and the test fails
            // here if it never comes.
            Assert.True(host.Model.CoreDeviceCommunication.WaitForConnectSignal(10000));
            return host;
        }

        /// <summary>Calls the DTM's own scan the way the core's scan request does once connected.</summary>
        private class ScanProbe : ChildScanning
        {
            public ScanProbe(Telsarel.Core.Interfaces.ICoreDeviceModel model) : base(model)
            {
            }

            /// <summary>
            /// Progress reports are ignored, and a fresh token is never cancelled, so the scan runs
            /// to its end.
            /// </summary>
            public FdtList<DeviceScanInfo> Run(string channelId) =>
                Scan(channelId, new ScanRequest(), (p, s) => { }, new Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperationCancellationToken());
        }

        /// <summary>The core's DataFormat.Byte takes the bytes as they come (machine order); see the report.</summary>
        private static byte[] BigEndian(float value) => BitConverter.GetBytes(value);
    }

    internal static class SpanAt
    {
        /// <summary>
        /// The segment runs from the offset to the end of the array and writes through to it, which
        /// is how record 2 is filled in place.
        /// </summary>
        public static ArraySegment<byte> AsSpanAt(this byte[] bytes, int offset) => new ArraySegment<byte>(bytes, offset, bytes.Length - offset);
    }
}
