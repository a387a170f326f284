/*
 * Converts voltages to and from raw device values by linear scaling with the calibration value and
 * the signal type's reference point. The voltage is rounded to the type's resolution in decimal
 * places, so ScaleFromRawValue inverts ScaleToRawValue up to that rounding.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    class VoltageSensorConversion : SensorConversionInterface
    {
        public uint ScaleToRawValue(float voltage, SignalTypes sensorType, uint calValue)
        {
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            voltage = (float)Math.Round(voltage, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            // Example: voltage 0.075, calValue 80000 and reference 150 give round(80000 * 0.075 /
            // 150) = 40; the arithmetic runs in float.
            return (uint)Math.Round((calValue * voltage) / referencevalue);
        }

        public float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue)
        {
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            // Casting rawValue to int makes raw values of 2^31 and above give negative voltages.
            // Reversing the example above: 40 * 150 / 80000 = 0.075.
            return (float)Math.Round((((int)rawValue * (float)referencevalue) / (float)calValue), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }


    }
}
