using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Network;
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

            Assert.Equal(new[] { "HART Ch 0", "HART Ch 1", "HART Ch 2", "HART Ch 3" }, host.Channels.Channels.Select(c => c.ChannelId));
            Assert.True(host.Model.ChildCommunicationChannel.UseSequentialCommunication);
            Assert.IsType<HartDeviceDataMonitorMessageUiHandler>(host.Model.FunctionMessageHandlers[7]);
        }

        [Fact]
        public void StationMonitorDecodesThe33ByteRecordsOfEachChannel()
        {
            var station = new SystemBusStation { Slot = 1 };
            var records = new byte[165];
            // record 2 of channel 1: short address 5, long address 26-A1-11-22-33, status 0x40 0x00,
            // current 12.5 mA, PV 3.25 in unit 32 (degC), communication status 1 (online)
            IList<byte> r = records.AsSpanAt(2 * 33);
            r[0] = 5; r[1] = 0x26; r[2] = 0xA1; r[3] = 0x11; r[4] = 0x22; r[5] = 0x33; r[6] = 0x40;
            BigEndian(12.5f).CopyTo(records, 2 * 33 + 8);
            records[2 * 33 + 12] = 32;
            BigEndian(3.25f).CopyTo(records, 2 * 33 + 13);
            records[2 * 33 + 32] = 1;
            station.AcyclicData[(2, 255, 1)] = records;             // channel 1 is port 2
            for (byte port = 1; port <= 4; port++)
                if (port != 2) station.AcyclicData[(port, 255, 1)] = new byte[165];
            var host = new DtmHost<DeviceModel>(new DtmConfiguration());
            host.Component.ParentCommunicationChannel = new ParentCommunicationChannel(new RuntimeParentCommunication(host.RuntimeInformation, station, "Slot"));
            host.Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(new BusCategory(SystemBusInfo.ProtocolId, SystemBusInfo.ProtocolName, BusCategory.CategoryType.Slave));
            var address = new AddressInfo(SystemBusInfo.ProtocolId);
            address.DeviceAddresses.Add(new DeviceAddress<SystemBusDeviceAddress>(0, new SystemBusDeviceAddress(1)));
            host.Model.NetworkData.SetAddressInfo(address);
            host.Model.CoreDeviceCommunication.CommunicationRequestTimeOut = 2;
            ((Cynorix.Dtm.CommonComponent.Contract.ICommunicationController)host.Model.CoreDeviceCommunication).StartCommunication(ConnectMode.Normal);
            Assert.True(host.Model.CoreDeviceCommunication.WaitForConnectSignal(10000));

            var response = host.Model.FunctionMessageHandlers[7].HandleMessage(new[] { new CoreRequestMessage(Topics.ReadStationDataTopic, null) }).Single();

            Assert.Equal(string.Empty, response.Error);
            var row = ((CoreStationData)response.Payload).StationDeviceDataInfo.Single();
            Assert.EndsWith(" 1", row.DevDataInfo1.Group);
            Assert.Equal("05", row.DevDataInfo1.Value);
            Assert.Equal("26-A1-11-22-33", row.DevDataInfo2.Value);
            Assert.Equal(12.5f.ToString(), row.DevDataInfo4.Value);
            Assert.Equal(3.25f.ToString(), row.DevDataInfo5.Value);
            Assert.False(row.DevDataInfo9.Invalid);                // status 1: online
        }

        /// <summary>The core's DataFormat.BigEndian takes the bytes as they come (machine order); see the report.</summary>
        private static byte[] BigEndian(float value) => BitConverter.GetBytes(value);
    }

    internal static class SpanAt
    {
        public static ArraySegment<byte> AsSpanAt(this byte[] bytes, int offset) => new ArraySegment<byte>(bytes, offset, bytes.Length - offset);
    }
}
