using System;
using System.Linq;
using System.Text;
using Cynorix.Communication;
using Fdt;
using FieldDevices;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class GwtInRailBusTests
    {
        [Fact]
        public void InRailBusChannelTunnelsSdoToTheModuleNodeAsMei0x0D()
        {
            using (var host = new GwtHost())
            {
                host.Device.CanOpen = new CanOpenNodes();
                host.Device.CanOpen.Node(2)[0x1008 << 8] = Encoding.ASCII.GetBytes("ACT20C-CMT-10-AO-RC");
                host.GoOnline();
                var channel = host.Model.ChildCommunicationChannel.Communication;

                var connect = channel.EndConnect(channel.BeginConnect("In-Rail-Bus",
                    new CanOpenConnectRequest(Guid.NewGuid(), new CanOpenDeviceAddress(2)), null, null, null, null));
                var requests = new FdtList<TransactionRequest>
                {
                    new CanOpenSdoUploadRequest(0x1008, 0, 19) { Id = "name" },
                    new CanOpenSdoDownloadRequest(0x2000, 1, new byte[] { 0, 7 }, 0, 2) { Id = "setting" }
                };
                var responses = channel.EndCommunicationRequest(channel.BeginCommunicationRequest("In-Rail-Bus", requests, connect.CommunicationReference, null, null, null));

                Assert.Equal("ACT20C-CMT-10-AO-RC", Encoding.ASCII.GetString(((CanOpenSdoUploadResponse)responses[0]).SdoData));
                Assert.Equal(new byte[] { 0, 7 }, host.Device.CanOpen.Node(2)[0x2000 << 8 | 1]);
                Assert.All(host.Device.Received.Where(pdu => pdu[0] == 43 && pdu[1] != 0x0E), pdu => Assert.Equal(0x0D, pdu[1]));
            }
        }
    }
}
