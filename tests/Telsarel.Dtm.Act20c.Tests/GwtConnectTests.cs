/*
 * Checks that a read from the device takes the gateway's identification from the holding registers
 * of the Modbus TCP slave that GwtHost runs on 127.0.0.1. The test fills the registers and goes
 * online. It then answers the pending address change, runs the upload and reads the results from
 * the offline dataset.
 */
using System;
using System.Threading;
using Fdt;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Xunit;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class GwtConnectTests
    {
        [Fact]
        public void LoadFromDeviceConnectsOverModbusTcpAndTakesTheIdentification()
        {
            using (var host = new GwtHost())
            {
                // Text packs two characters per register, high byte first, padding with zeros:
                // 1.0.0 in 4 registers becomes 0x312E, 0x302E, 0x3000, 0x0000.
                host.Text(0x8000, "1.0.0", 4);              // hardware version
                host.Text(0x8004, "1.0.3", 4);              // software version
                host.Text(0x8008, "SN4711", 8);             // serial number
                // Three registers carry the six MAC bytes, each high byte first, which the offline
                // dataset must hold as colon-separated hex.
                host.Device.HoldingRegisters[0x8010] = 0x001A;   // MAC 00:1A:2B:3C:4D:5E
                host.Device.HoldingRegisters[0x8011] = 0x2B3C;
                host.Device.HoldingRegisters[0x8012] = 0x4D5E;
                host.Text(0x8015, "GW-1", 16);              // device tag
                host.Device.HoldingRegisters[0x802C] = 5020;     // TCP port

                host.GoOnline();
                // The address the frame set is an offline change not yet sent: closing the offline screen online offers to send it.
                host.Part<Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IUiMessageHandlerFactory>("MessageHandlerFactory").CreateUiMessageHandler(8, Guid.NewGuid()).Unregister();
                Assert.Contains(Telsarel.Dtm.Common.Resources.StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Message, host.Frame.Messages);
                // Wait returns false if the read takes longer than 30 seconds, failing the test
                // instead of leaving it hanging.
                Assert.True(host.Core.OnlineOperations.ReadDataFromDeviceAsync(new Progress<ProgressInfo>(), CancellationToken.None).Wait(TimeSpan.FromSeconds(30)));

                var offline = host.Offline.ParameterAccess;
                Assert.Equal("SN4711", offline.GetParameterValue<string>("SerialNumber"));
                Assert.Equal("1.0.3", offline.GetParameterValue<string>("SoftwareVersion"));
                Assert.Equal("00:1A:2B:3C:4D:5E", offline.GetParameterValue<string>("EthernetMACAddress"));
                Assert.Equal("GW-1", offline.GetParameterValue<string>("DeviceTag"));
                Assert.Equal(5020u, offline.GetParameterValue<uint>("TCPPort"));
            }
        }
    }
}
