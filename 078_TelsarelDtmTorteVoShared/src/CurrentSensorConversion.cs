/*
 * Converts a current between engineering units and a raw device value by linear scaling with a
 * calibration value and a reference point looked up per signal type. ScaleFromRawValue inverts
 * ScaleToRawValue, except that the engineering value is rounded to the type's resolution in
 * decimal places.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    class CurrentSensorConversion : SensorConversionInterface
    {
        public uint ScaleToRawValue(float current, SignalTypes sensorType, uint calValue)
        {
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            current = (float)Math.Round(current, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            // Example: current 12.5, calValue 50000 and reference 25 give round(50000 * 12.5 / 25)
            // = 25000; the arithmetic runs in float.
            return (uint)Math.Round((calValue * current) / referencevalue);
        }

        public float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue)
        {
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            // Casting rawValue to int makes raw values of 2^31 and above give negative currents.
            // Reversing the example above: 25000 * 25 / 50000 = 12.5.
            return (float)Math.Round((((int)rawValue * (float)referencevalue) / (float)calValue), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

    }
}
