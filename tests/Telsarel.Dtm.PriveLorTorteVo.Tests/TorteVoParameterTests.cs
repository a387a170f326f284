/*
 * Checks the parameter path between the simulated register device and the TorteVo model. Upload
 * fills the online data set and the offline instance data, and download writes changed offline
 * values back. Raw input counts are scaled with the calibration registers into the sensor's unit.
 * Each test prepares the holding and input registers before it builds the host.
 */
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class TorteVoParameterTests
    {
        [Fact]
        public void UploadReadsTheDeviceParameters()
        {
            var device = TorteVoHost.NewDevice();
            // Operator precedence makes this 64 | 256 = 320: the sensor type is in the low byte
            // and three-wire sensing is in bit 8.
            device.HoldingRegisters[0] = 64 | 1 << 8; // PT100, three-wire
            // 5 << 8 | 7 = 1287, so the high byte holds the trip delay and the low byte holds the
            // reset delay.
            device.HoldingRegisters[14] = 5 << 8 | 7; // alarm 1 trip delay 5 s, reset delay 7 s
            var host = new TorteVoHost(device);

            host.GoOnline();
            host.Upload();

            Assert.Equal(64, host.Online("SensorType"));
            Assert.Equal(true, host.Online("ThreeWireSensing"));
            Assert.Equal((byte)5, host.Online("Alarm1TripDelay"));
            Assert.Equal((byte)7, host.Online("Alarm1ResetDelay"));
            Assert.Equal("ACT20P-UI-2RCO-DC", host.Online("UnitType"));
            Assert.Equal((byte)5, host.Offline("Alarm1TripDelay")); // the upload brings the values into the instance data
        }

        [Fact]
        public void DownloadWritesTheChangedParametersAndReloadsTheDevice()
        {
            var device = TorteVoHost.NewDevice();
            var host = new TorteVoHost(device);
            host.GoOnline();
            host.Upload();

            host.SetOffline("Alarm1TripDelay", (byte)9);
            host.SetOffline("MaxPotValue", 2.09f);
            host.Download();

            // Only the high byte is checked, because the low byte of register 14 belongs to the
            // reset delay.
            Assert.Equal(9, device.HoldingRegisters[14] >> 8);
            Assert.Equal(209, device.HoldingRegisters[16]); // hundredths of a kiloohm
            // Modbus function 6 writes one register. The next two bytes, 0 and 5, are the register
            // address 5.
            Assert.Contains(device.Received, frame => frame[0] == 6 && frame[1] == 0 && frame[2] == 5); // ReloadFromEEPROM written on its own
        }

        [Theory]
        [InlineData(SignalTypes.RTD_PT100, 58, 750000u, 138506u, 100f)] // 750 ohm range: one count is one milliohm
        [InlineData(SignalTypes.Thermocouple_K, 64, 150000u, 10173u, 250f)] // 150 mV range: one count is one microvolt
        public void UploadedRawInputIsShownInTheSensorsUnit(SignalTypes sensor, int calibrationRegister, uint calibration, uint raw, float expected)
        {
            var device = TorteVoHost.NewDevice();
            device.HoldingRegisters[0] = (ushort)sensor;
            // The calibration goes into a pair, high word first. For example, 750000 becomes 11
            // and 29104, and 150000 becomes 2 and 18928.
            TorteVoHost.SetUInt32(device.HoldingRegisters, (ushort)calibrationRegister, calibration);
            // Input registers 2 and 3 carry the raw reading. For PT100, 138506 counts of one
            // milliohm each is 138.506 ohm, which should show as about 100 degC.
            TorteVoHost.SetUInt32(device.InputRegisters, 2, raw);
            var host = new TorteVoHost(device);

            host.GoOnline();
            host.Upload();

            // Precision 0 compares both values rounded to whole units, so a reading of 99.6 would
            // still pass.
            Assert.Equal(expected, (float)host.Online("InputValue"), 0);
        }
    }
}
