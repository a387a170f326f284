/*
 * Converts resistances to and from raw device values by linear scaling, raw = calValue *
 * resistance / reference, with the reference point taken per signal type and the resistance
 * rounded to the type's resolution in decimal places.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    class ResistanceSensorConversion : SensorConversionInterface
    {
        public uint ScaleToRawValue(float resistance, SignalTypes sensorType, uint calValue)
        {
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            resistance = (float)Math.Round(resistance, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            return (uint)Math.Round((calValue * resistance) / referencevalue);
        }

        public float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue)
        {
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            // rawValue is converted to float directly, so unlike the current and voltage
            // conversions every raw value gives a non-negative resistance. Example: raw 3000,
            // reference 750 and calValue 60000 give 37.5.
            return (float)Math.Round((((float)rawValue * (float)referencevalue) / (float)calValue), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }
    }
}
