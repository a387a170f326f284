using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class TorteVoParameterTests
    {
        [Fact]
        public void UploadReadsTheDeviceParameters()
        {
            var device = TorteVoHost.NewDevice();
            device.HoldingRegisters[0] = 64 | 1 << 8; // PT100, three-wire
            device.HoldingRegisters[14] = 5 << 8 | 7; // alarm 1 trip delay 5 s, reset delay 7 s
            var host = new TorteVoHost(device);

            host.GoOnline();
            host.Upload();

            Assert.Equal(64, host.Online("SensorType"));
            Assert.Equal(true, host.Online("ThreeWireSensing"));
            Assert.Equal((byte)5, host.Online("Alarm1TripDelay"));
            Assert.Equal((byte)7, host.Online("Alarm1ResetDelay"));
            Assert.Equal("ACT20P-UI-2RCO-DC", host.Online("UnitType"));
        }
    }
}
