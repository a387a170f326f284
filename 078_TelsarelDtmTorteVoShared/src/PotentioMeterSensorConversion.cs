/*
 * Maps a percentage linearly onto raw values from 0 to 0x7fffe and back, rounding the percentage
 * to the signal type's resolution. Unlike the other conversions, it looks up no calibration
 * reference point.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    class PotentioMeterSensorConversion : SensorConversionInterface
    {
        public uint ScaleToRawValue(float percentage, SignalTypes sensorType, uint calValue)
        {
            uint referencevalue = 0x7fffe;
            percentage = (float)Math.Round(percentage, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            // Example: 100 percent gives 0x7fffe and 50 percent gives half of it, 0x3ffff.
            return (uint)Math.Round((percentage * referencevalue) / 100);
        }

        public float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue)
        {
            float scaledValue = 0;
            uint referencevalue = 0x7fffe;

            if (referencevalue != 0)
            {
                scaledValue = ((float)rawValue / referencevalue) * 100;
            }

            return (float)Math.Round(scaledValue, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }
    }
}
