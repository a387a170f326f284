using System;
using Telsarel.Datatypes.Cbx;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Enumerations = Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    /// <summary>
    /// Contains core validation functions for specific tag values.
    /// </summary>
    internal interface IValidationImplementationCore
    {
        /// <summary>Validates the first alarm high parameters.</summary>
        /// <param name="AlarmLow">The low alarm value.</param>
        /// <param name="AlarmHigh">The high alarm value.</param>
        /// <param name="alarmType">Type of the alarm.</param>
        /// <param name="sensorType">Type of the sensor.</param>
        ValidationResult ValidateAlarmHigh(float AlarmLow,
                                            float AlarmHigh,
                                            Enumerations.AlarmTypes alarmType,
                                            Enumerations.SignalTypes sensorType);

        /// <summary>Validates the alarm hysteresis with different limits depending on the sensor type.</summary>
        /// <param name="alarmTrip">The alarm trip value.</param>
        /// <param name="alarmHysteresis">The alarm hysteresis value.</param>
        /// <param name="alarmType">Type of the alarm.</param>
        /// <param name="sensorType">Type of the sensor.</param>
        /// <param name="resetType">Type of the alarm reset.</param>
        ValidationResult ValidateAlarmHysteresis(float alarmTrip,
                                                  float alarmHysteresis,
                                                  Enumerations.AlarmTypes alarmType,
                                                  Enumerations.SignalTypes sensorType,
                                                  Enumerations.AlarmResetTypes resetType);

        /// <summary>Validates the first alarm low parameters.</summary>
        /// <param name="AlarmHigh">The high alarm value.</param>
        /// <param name="AlarmLow">The low alarm value.</param>
        /// <param name="alarmType">Type of the alarm.</param>
        /// <param name="sensorType">Type of the sensor.</param>
        ValidationResult ValidateAlarmLow(float AlarmHigh,
                                          float AlarmLow,
                                          Enumerations.AlarmTypes alarmType,
                                          Enumerations.SignalTypes sensorType);

        /// <summary>Validates the alarm trip with different limits depending on the sensor type.</summary>
        /// <param name="alarmTrip">The alarm trip value.</param>
        /// <param name="alarmHysteresis">The alarm hysteresis value.</param>
        /// <param name="alarmType">Type of the alarm.</param>
        /// <param name="sensorType">Type of the sensor.</param>
        ValidationResult ValidateAlarmTrip(float alarmTrip,
                                          float alarmHysteresis,
                                          Enumerations.AlarmTypes alarmType,
                                          Enumerations.SignalTypes sensorType);

        /// <summary>Validates the maximum potentiometer value with different limits (pt100 sensor).</summary>
        /// <param name="maxPotValue">The value for the maximum potentiometer.</param>
        /// <param name="sensorType">Type of the sensor.</param>
        ValidationResult ValidateMaxPotValue(float maxPotValue, Enumerations.SignalTypes sensorType);

        /// <summary>Validates a trip delay parameter.</summary>
        /// <param name="alarmTripDelay">Value of the trip delay parameter.</param>
        ValidationResult ValidateAlarmTripDelay(byte alarmTripDelay);

        /// <summary>Validates a reset delay parameter.</summary>
        /// <param name="alarmResetDelay">Value of the reset delay parameter.</param>
        /// <param name="alarmResetType">Value of the reset alarm type.</param>
        ValidationResult ValidateAlarmResetDelay(byte alarmResetDelay, Enumerations.AlarmResetTypes alarmResetType);

        /// <summary>
        /// Validates the string length of the given text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="minLength">Minimum length.</param>
        /// <param name="maxLength">Maximum length.</param>
        ValidationResult ValidateStringLength(string text, byte minLength, byte maxLength);
    }
}
