using System;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    /// <summary>
    /// Range and consistency checks for entered values; each returns a ValidationResult instead of
    /// throwing.
    /// </summary>
    internal interface IValidationImplementationCore
    {
        #region Common

        ValidationResult ValidateStringLength(string text, byte minLength, byte maxLength);

        #endregion

        #region

        /// <summary>
        /// Validate the local parameter <see cref="Shared.Definitions.Model.LocalParameter.InputHighLocalParameter"/>
        /// Checks if inputHigh is withtin the range of the allowed min max values based on the sensor type.
        /// </summary>
        /// <param name="inputHigh"></param>
        /// <param name="sensorType"></param>
        /// <returns>Return Validationresult.Ok() in case the value is valid, elsewhise Validationresult.Error with the appropriate error message</returns>
        ValidationResult ValidateInputHigh(float inputHigh, SignalTypes sensorType, TemperatureUnits temperatureUnit);

        /// <summary>
        /// The low input is checked against the high input too, so the high input must be valid
        /// before the low input is validated.
        /// </summary>
        ValidationResult ValidateInputLow(float inputLow, float inputHigh, SignalTypes sensorType, TemperatureUnits temperatureUnit);

        /// <summary>
        /// The range check is generic over IComparable values; units is an optional unit label and
        /// defaults to null.
        /// </summary>
        ValidationResult ValidateMinMaxValue<T>(T value, T minValue, T maxValue, string units = null)
            where T : IComparable<T>;

        ValidationResult ValidateOutputLow(float outputLow, float outputHigh, string parameterId);

        #endregion

        #region


        /// <summary>
        /// Alarm checks take the input range as well, so limits can be checked against the
        /// configured input span as well as sensor limits.
        /// </summary>
        ValidationResult ValidateAlarmTrip(float alarmTrip, float inputHigh, float inputLow, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit);

        ValidationResult ValidateAlarmHysteresis(float alarmHysteresis, float inputHigh, float inputLow, float alarmTrip, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit);

        ValidationResult ValidateAlarmHigh(float alarmHigh, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit);

        /// <summary>
        /// AlarmLow also takes alarmHigh, so the order of the two limits is checked along with
        /// their ranges.
        /// </summary>
        ValidationResult ValidateAlarmLow(float alarmLow, float alarmHigh, float inputHigh, float inputLow, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit);

        #endregion

        /// <summary>
        /// Validation of user defined user transfer function arrays. Validates only single values inside the arrays.
        /// </summary>
        /// <param name="transferFunctionArray">Array with 32 float values</param>
        /// <param name="transferFunction">Contains the selected <see cref="TransferFunction"/></param>
        /// <returns>Validation result with a reference parameter if validation fails</returns>
        ValidationResult ValidateUserDefinedTransferFunctionInputArray(float[] transferFunctionArray, TransferFunction transferFunction);

        /// <summary>
        /// Validation of user defined user transfer function arrays. Validates only single values inside the arrays.
        /// </summary>
        /// <param name="transferFunctionArray">Array with 32 float values</param>
        /// <param name="transferFunction">Contains the selected <see cref="TransferFunction"/></param>
        /// <returns>Validation result with a reference parameter if validation fails</returns>
        ValidationResult ValidateUserDefinedTransferFunctionOutputArray(float[] transferFunctionArray, TransferFunction transferFunction);
    }
}
