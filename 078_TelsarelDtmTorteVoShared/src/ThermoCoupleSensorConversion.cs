/*
 * Converts thermocouple temperatures to and from raw device values in two stages: a
 * piecewise-linear lookup in the sensor's temperature/voltage table from SensorDataConversion,
 * then linear scaling of the voltage with the calibration value and the per-type reference point
 * times 1000. Unlike the RTD conversion, it rounds intermediate voltages, interpolation fractions
 * and row differences to two decimals, and it detects table hits by exact float equality.
 * ScaleFromRawValue reverses ScaleToRawValue step by step, including the voltage rounding, so
 * round trips agree up to that rounding.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    public class ThermoCoupleSensorConversion : SensorConversionInterface
    {
        public uint ScaleToRawValue(float temperature, SignalTypes sensorType, uint calValue)
        {
            // Temperature is rounded to the type's resolution and the looked-up voltage to two
            // decimals, so inputs that differ below those steps encode identically.
            temperature = (float)Math.Round(temperature, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            float currentVoltageValue = (float)Math.Round(ConvertTemperatureToVoltage(temperature, sensorType), 2);
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencedvalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            // The unchecked int cast lets a negative voltage encode as its two's complement, so -5
            // becomes 4294967291, and the int cast in ScaleFromRawValue turns it back into -5.
            // Example: voltage 2.5, calValue 40000 and reference 1 give round(2.5 * 40000 / 1000)
            // = 100.
            return unchecked((uint)(int)Math.Round((currentVoltageValue * calValue) / (referencedvalue * 1000)));
        }

        public float ScaleFromRawValue(uint rawValue, SignalTypes sensorType, uint calValue)
        {
            float voltage = 0;
            SensorTypeMapping mapping = Definitions.Definitions.SensorTypeMappings[(int)sensorType];
            uint referencevalue = Definitions.Definitions.CalDataReferencePoints[mapping.CalibrationParameterId];
            // rawValue is read as signed and multiplied as long before the float division, so raw
            // 4294967291 yields a negative voltage. Reversing the example above: 100 * 1 * 1000 /
            // 40000 = 2.5.
            voltage = (int)rawValue * (long)(ulong)referencevalue * 1000 / (float)calValue;
            // Matches the two-decimal rounding applied when encoding.
            voltage = (float)Math.Round(voltage, 2);
            return (float)Math.Round(ConvertVoltageToTemperature(voltage, sensorType), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
        }

        private float ConvertTemperatureToVoltage(float temperature, SignalTypes sensorType)
        {
            SensorData sensorData = SensorDataConversion.GetSensorDataForRequiredSignalType(sensorType);
            float voltage = 0;
            // Temperatures outside the table and a missing table give voltage 0. Since temperature
            // is at least the first row's, row 0 can only match through the equality branch, so
            // index - 1 is never -1.
            if (sensorData != null && (temperature >= sensorData.temperatureParameterMappingList[0].Temperature && temperature <= sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count -1].Temperature))
            {
                foreach (TemperatureParameterMapping tempParamMap in sensorData.temperatureParameterMappingList)
                {
                    if (temperature <= tempParamMap.Temperature)
                    {
                        if (temperature == tempParamMap.Temperature)
                        {
                            voltage = tempParamMap.Parameter;
                            break;
                        }
                        int index = sensorData.temperatureParameterMappingList.IndexOf(tempParamMap);
                        float currenttemperaure = sensorData.temperatureParameterMappingList[index].Temperature;
                        float previoustemperaure = sensorData.temperatureParameterMappingList[index - 1].Temperature;
                        float currentvoltage = sensorData.temperatureParameterMappingList[index].Parameter;
                        float previousvoltage = sensorData.temperatureParameterMappingList[index - 1].Parameter;
                        // The temperature fraction is rounded to two decimals, so interpolation
                        // moves in 1 percent steps of the row gap: rows (0, 0.00) and (10, 0.50)
                        // with temperature 3.33 give fraction 0.33 and voltage 0.33 * 0.5 = 0.165.
                        float deltaTemp = (float)Math.Round((float)(Math.Round((temperature - previoustemperaure), 2) / Math.Round((currenttemperaure - previoustemperaure), 2)), 2);
                        float deltaVoltage = (float)Math.Round((currentvoltage - previousvoltage), 2);
                        voltage = (deltaTemp * deltaVoltage) + (float)previousvoltage;
                        break;
                    }
                }
            }

            return voltage;
        }

        private float ConvertVoltageToTemperature(float voltage, SignalTypes sensorType)
        {
            SensorData sensorData = SensorDataConversion.GetSensorDataForRequiredSignalType(sensorType);
            float temperature = 0;
            if (sensorData != null)
            {
                // Voltages beyond the table give one degree below the first row's temperature or
                // one degree above the last, so callers get a value just outside the range. A
                // missing table gives 0.
                if (voltage < sensorData.temperatureParameterMappingList[0].Parameter || voltage > sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Parameter)
                {
                    if (voltage < sensorData.temperatureParameterMappingList[0].Parameter)
                    {
                        temperature = sensorData.temperatureParameterMappingList[0].Temperature - 1;
                    }

                    if (voltage > sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Parameter)
                    {
                        temperature = sensorData.temperatureParameterMappingList[sensorData.temperatureParameterMappingList.Count - 1].Temperature + 1;
                    }
                }
                else
                {
                    foreach (TemperatureParameterMapping tempParamMap in sensorData.temperatureParameterMappingList)
                    {
                        // Rows must rise in voltage. The first row whose voltage is at least the
                        // input brackets it with its predecessor, and row 0 can only match
                        // exactly.
                        if (voltage <= tempParamMap.Parameter)
                        {
                            if (voltage == tempParamMap.Parameter)
                            {
                                temperature = tempParamMap.Temperature;
                                break;
                            }
                            int index = sensorData.temperatureParameterMappingList.IndexOf(tempParamMap);
                            float currenttemperaure = sensorData.temperatureParameterMappingList[index].Parameter;
                            float previoustemperaure = sensorData.temperatureParameterMappingList[index - 1].Parameter;
                            float currentvoltage = sensorData.temperatureParameterMappingList[index].Temperature;
                            float previousvoltage = sensorData.temperatureParameterMappingList[index - 1].Temperature;
                            // Interpolates temperature by the voltage's fraction of the gap,
                            // rounded to two decimals: rows (0, 0.00) and (10, 0.50) with voltage
                            // 0.2 give fraction 0.4 and temperature 0.4 * 10 = 4.
                            float deltaVoltage = (float)Math.Round((float)(Math.Round((voltage - previoustemperaure), 2) / Math.Round((currenttemperaure - previoustemperaure), 2)), 2);
                            float deltaTemp = (float)Math.Round((currentvoltage - previousvoltage), 2);
                            temperature = (deltaVoltage * deltaTemp) + (float)previousvoltage;
                            break;
                        }
                    }
                }
            }

            return temperature;
        }
    }
}
