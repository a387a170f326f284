/*
 * Picks the converter for a signal type: thermocouple, voltage, current, RTD, potentiometer or
 * resistance scaling. Callers ask it for a SensorConversionInterface, then call ScaleToRawValue or
 * ScaleFromRawValue with the same signal type, which the converters use for their table and
 * reference point lookups.
 */
namespace Telsarel.Dtm.TorteVo.Shared
{
    using System;
    using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

    public static class SensorDataConversionFactory
    {
        /// <summary>
        /// Returns a new instance on each call. The converters shown keep no per-instance state, so
        /// an instance can be discarded after use.
        /// </summary>
        public static SensorConversionInterface GetSensorTypeDataConversion(SignalTypes sensorType)
        {
            switch (sensorType)
            {
                case SignalTypes.Thermocouple_J:
                case SignalTypes.Thermocouple_K:
                case SignalTypes.Thermocouple_T:
                case SignalTypes.Thermocouple_E:
                case SignalTypes.Thermocouple_N:
                case SignalTypes.Thermocouple_R:
                case SignalTypes.Thermocouple_S:
                case SignalTypes.Thermocouple_B:
                case SignalTypes.Thermocouple_L:
                case SignalTypes.Thermocouple_U:
                    return new ThermoCoupleSensorConversion();
                case SignalTypes.Voltage_150mV:
                case SignalTypes.Voltage_600mV:
                case SignalTypes.Voltage_300V:
                case SignalTypes.Voltage_30V:
                    return new VoltageSensorConversion();
                case SignalTypes.Current_5A:
                case SignalTypes.Current_25mA:
                    return new CurrentSensorConversion();
                case SignalTypes.RTD_PT100:
                case SignalTypes.RTD_PT200:
                case SignalTypes.RTD_PT1000:
                case SignalTypes.RTD_Ni120:
                case SignalTypes.RTD_Cu10:
                    return new RtdSensorConversion();
                case SignalTypes.Potentiometer:
                    return new PotentioMeterSensorConversion();
                case SignalTypes.RES_12k:
                case SignalTypes.RES_1k5:
                case SignalTypes.RES_750:
                    return new ResistanceSensorConversion();
            }
            // Signal types not listed above, including any value outside the enum, end here and
            // throw a plain Exception rather than returning null.
            throw new Exception("Incorrect sensor type");
        }
    }
}
