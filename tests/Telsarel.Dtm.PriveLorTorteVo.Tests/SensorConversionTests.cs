using Telsarel.Dtm.TorteVo.Shared;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Xunit;

namespace Telsarel.Dtm.TorteVo.Tests
{
    public class SensorConversionTests
    {
        [Fact]
        public void RtdTemperatureGoesToRawAndBack()
        {
            // PT100 on the 750 ohm range: with a calibration count of 750000, one raw count is one milliohm.
            var conversion = SensorDataConversionFactory.GetSensorTypeDataConversion(SignalTypes.RTD_PT100);

            uint raw = conversion.ScaleToRawValue(100f, SignalTypes.RTD_PT100, 750000);

            Assert.InRange(raw, 138400u, 138600u); // about 138.5 ohm at 100 degC
            Assert.Equal(100f, conversion.ScaleFromRawValue(raw, SignalTypes.RTD_PT100, 750000), 1);
        }

        [Fact]
        public void ThermocoupleTemperatureBelowZeroGoesToRawAndBack()
        {
            var conversion = SensorDataConversionFactory.GetSensorTypeDataConversion(SignalTypes.Thermocouple_K);

            uint raw = conversion.ScaleToRawValue(-100f, SignalTypes.Thermocouple_K, 150000);

            Assert.InRange((int)raw, -3600, -3500); // about -3.55 mV at -100 degC, one count a microvolt
            Assert.Equal(-100f, conversion.ScaleFromRawValue(raw, SignalTypes.Thermocouple_K, 150000), 0);
        }

        [Fact]
        public void ThermocoupleVoltageGoesToTemperature()
        {
            var conversion = SensorDataConversionFactory.GetSensorTypeDataConversion(SignalTypes.Thermocouple_K);

            // 150 mV reference: calibration count 150000 makes one raw count one microvolt.
            Assert.Equal(250f, conversion.ScaleFromRawValue(10173, SignalTypes.Thermocouple_K, 150000), 0);
            Assert.Equal(1373f, conversion.ScaleFromRawValue(60000, SignalTypes.Thermocouple_K, 150000)); // above the table: one degree beyond its end
        }
    }
}
