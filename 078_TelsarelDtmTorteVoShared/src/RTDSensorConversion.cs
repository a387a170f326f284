/*
 * Converts RTD temperatures to and from raw device values in two stages: a piecewise-linear lookup
 * in the sensor's temperature/resistance table from SensorDataConversion, then linear scaling of
 * the resistance with the calibration value and the per-type reference point. ScaleToRawValue runs
 * temperature to resistance to raw, and ScaleFromRawValue runs raw to resistance to temperature.
 * Both assume the table rows rise in both temperature and resistance. For RTD_PT1000 the reference
 * point is multiplied by 1000 in both directions, so the two stay inverse up to rounding.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    public class RtdSensorConversion : SensorConversionInterface
    {
        /// <summary>
        /// Tolerance for treating a value as equal to a table entry, so a float that sits on a row
        /// returns that row's value instead of being interpolated.
        /// </summary>
        private const float FloatPricision = 0.000001f;

        public uint ScaleToRawValue(float temperature, SignalTypes sensorType, uint calValue)
        {
            // Rounding to the type's resolution in decimal places first makes inputs that differ
            // only beyond that resolution encode to the same raw value.
            temperature = (float)Math.Round(temperature, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            float calculatedResistanceValue = ConvertTemperatureToResistance(temperature, sensorType);

            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            if (sensorType == SignalTypes.RTD_PT1000)
            {
                referencevalue = referencevalue * 1000;
            }

            // Example: resistance 138.5, calValue 40000 and reference 400 give round(138.5 * 40000
            // / 400) = 13850. A temperature outside the table yields resistance 0 and so raw 0.
            return (uint)Math.Round((calculatedResistanceValue * calValue) / referencevalue);
        }

        public float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue)
        {
            float resistance = 0;
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            if (sensorType == SignalTypes.RTD_PT1000)
            {
                referencevalue = referencevalue * 1000;
            }

            // The int cast and the long product keep rawValue * reference from overflowing 32 bits
            // before the float division; raw values of 2^31 and above give negative resistances.
            // Reversing the example above: 13850 * 400 / 40000 = 138.5.
            resistance = (int)rawValue * (long)(ulong)referencevalue / (float)calValue;
            return (float)Math.Round(ConvertResistanceToTemperature(resistance, sensorType), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        private float ConvertTemperatureToResistance(float temperature, SignalTypes sensorType)
        {
            SensorData sensorData = SensorDataConversion.GetSensorDataForRequiredSignalType(sensorType);
            float resistance = 0;
            // Out-of-range temperatures and a missing table return 0. Because temperature is at
            // least the first row's, a match on row 0 can only be an exact hit, so index - 1 below
            // is never -1.
            if (sensorData != null && (temperature >= sensorData.temperatureParameterMappingList[0].Temperature && temperature <= sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Temperature))
            {
                foreach (TemperatureParameterMapping tempParamMap in sensorData.temperatureParameterMappingList)
                {
                    if (temperature <= tempParamMap.Temperature)
                    {
                        if (Math.Abs(temperature - tempParamMap.Temperature) < FloatPricision)
                        {
                            resistance = tempParamMap.Parameter;
                            break;
                        }
                        int index = sensorData.temperatureParameterMappingList.IndexOf(tempParamMap);
                        float currenttemperaure = sensorData.temperatureParameterMappingList[index].Temperature;
                        float previoustemperaure = sensorData.temperatureParameterMappingList[index - 1].Temperature;
                        float currentResistance = sensorData.temperatureParameterMappingList[index].Parameter;
                        float previousResistance = sensorData.temperatureParameterMappingList[index - 1].Parameter;
                        // Linear interpolation between the matched row and its predecessor: with
                        // rows (0, 100) and (10, 103.9), temperature 5 gives (5 / 10) * 3.9 + 100
                        // = 101.95.
                        resistance = (((temperature - previoustemperaure) / (currenttemperaure - previoustemperaure)) * (currentResistance - previousResistance)) + previousResistance;
                        break;
                    }
                }
            }

            return resistance;
        }

        private float ConvertResistanceToTemperature(float resistance, SignalTypes sensorType)
        {
            SensorData sensorData = SensorDataConversion.GetSensorDataForRequiredSignalType(sensorType);
            float temperature = 0;
            if (sensorData != null)
            {
                // Resistances beyond the table give a temperature one degree below the first row
                // or one degree above the last, so callers see a value just outside the table's
                // range instead of 0. A missing table gives 0.
                if (resistance < sensorData.temperatureParameterMappingList[0].Parameter || resistance > sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Parameter)
                {
                    if (resistance < sensorData.temperatureParameterMappingList[0].Parameter)
                    {
                        temperature = sensorData.temperatureParameterMappingList[0].Temperature - 1;
                    }

                    if (resistance > sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Parameter)
                    {
                        temperature = sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Temperature + 1;
                    }
                }
                else
                {
                    // Rows are scanned in order for the first whose resistance is at least the
                    // input. The outer check ensures such a row exists and that row 0 can only
                    // match exactly.
                    foreach (TemperatureParameterMapping tempParamMap in sensorData.temperatureParameterMappingList)
                    {
                        if (resistance <= tempParamMap.Parameter)
                        {
                            if (Math.Abs(resistance - tempParamMap.Parameter) < FloatPricision)
                            {
                                temperature = tempParamMap.Temperature;
                                break;
                            }

                            int index = sensorData.temperatureParameterMappingList.IndexOf(tempParamMap);
                            float currenttemperaure = sensorData.temperatureParameterMappingList[index].Parameter;
                            float previoustemperaure = sensorData.temperatureParameterMappingList[index - 1].Parameter;
                            float currentResistance = sensorData.temperatureParameterMappingList[index].Temperature;
                            float previousResistance = sensorData.temperatureParameterMappingList[index - 1].Temperature;
                            // Interpolates temperature by the resistance's fraction of the gap
                            // between the two rows: with rows (0, 100) and (10, 103.9), resistance
                            // 101.95 gives (1.95 / 3.9) * 10 + 0 = 5.
                            temperature = (((resistance - previoustemperaure) / (currenttemperaure - previoustemperaure)) * (currentResistance - previousResistance)) + previousResistance;

                            break;
                        }
                    }
                }
            }

            return temperature;
        }
    }
}
