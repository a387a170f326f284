/*
 * Validates DTM parameter values and returns a ValidationResult whose error text CF wraps in a
 * ResourceToken. Each public method that reads sensor limits first passes the temperature unit to
 * UpdateSensorTypeMapping. It then reads min, max, resolution, minimum span and unit from the
 * shared static SensorTypeMappings table, indexed by the sensor type's integer value. Checks build
 * on each other: ValidateInputLow reuses ValidateInputHigh, and the alarm trip and hysteresis
 * checks reuse both to pick a hysteresis limit. The hysteresis check also reuses the trip check.
 * Spans are rounded to the sensor resolution before being compared with a minimum span, and
 * user-defined transfer function arrays are range-checked element by element.
 */
using System;
using System.Linq;
using SydaRio.DtmManager.Globalization;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Definitions = Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    /// <summary>
    /// class defines all validation needed for Act20pPriveLor dtm
    /// </summary>
    internal class ValidationImplementationCore : IValidationImplementationCore
    {
        /// <summary>
        /// Validate length of string input
        /// </summary>
        /// <param name="text">text to validate</param>
        /// <param name="minLength">minimum length of text</param>
        /// <param name="maxLength">maximum length of text</param>
        /// <returns></returns>
        public ValidationResult ValidateStringLength(string text, byte minLength, byte maxLength)
        {
            // Both the lower and the upper bound are checked. A null text throws on the Length
            // access.
            var validationResult = new ValidationResult(true, CF(string.Empty));

            // The upper bound is tested first, so text that is too long always gets the length
            // message. Only text within the maximum reaches the minimum test; for example, min 1
            // and max 8 with "" fails in the second branch.
            if (text.Length > maxLength)
            {
                validationResult.IsValid = false;
                validationResult.ValidationError = CF(string.Format(ValidationMessages.StringLengthValidation,
                                                                    maxLength));
            }
            else if (text.Length < minLength)
            {
                validationResult.IsValid = false;
                // A too-short text reuses the generic min/max message, quoting both bounds with an
                // empty string in the unit slot.
                validationResult.ValidationError = CF(string.Format(ValidationMessages.ParameterSpecificMinMaxValidation,
                                                                    minLength, maxLength, string.Empty));
            }

            return validationResult;
        }

        /// <summary>
        /// Validate number with min max value
        /// </summary>
        /// <param name="value">value to validate</param>
        /// <param name="minValue">minimum value</param>
        /// <param name="maxValue">maximum value</param>
        /// <param name="units">units</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateMinMaxValue<T>(T value, T minValue, T maxValue, String units = null) where T : IComparable<T>
        {
            var validationResult = new ValidationResult(true, CF(string.Empty));

            // Both bounds are inclusive through CompareTo, so with limits 4 and 23 the values 4
            // and 23 pass while 3.9 and 23.1 fail. The units argument goes straight into the
            // message and may be null.
            if (value.CompareTo(minValue) < 0 || value.CompareTo(maxValue) > 0)
            {
                validationResult.IsValid = false;
                validationResult.ValidationError = CF(string.Format(ValidationMessages.ParameterSpecificMinMaxValidation,
                                                                minValue, maxValue, units));
            }

            return validationResult;
        }

        /// <summary>
        /// Validate input high
        /// </summary>
        /// <param name="inputHigh">value to validate</param>
        /// <param name="sensorType">sensor type</param>
        /// <param name="temperatureUnit">temperature unit</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateInputHigh(float inputHigh, SignalTypes sensorType,
                                          TemperatureUnits temperatureUnit)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));
            // The unit is handed to UpdateSensorTypeMapping before SensorTypeMappings is read, so
            // the limits used below depend on that shared static table having been updated for
            // temperatureUnit.
            Definitions.Definitions.UpdateSensorTypeMapping(temperatureUnit);

            // This is an inclusive range check against the entry picked by (int)sensorType, so the
            // table's order has to follow the SignalTypes values. The same entry supplies min, max
            // and unit for the message.
            if (inputHigh < Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue
                || inputHigh > Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue)
            {
                returnResult.IsValid = false;

                returnResult.ValidationError = CF(string.Format(
                    ValidationMessages.ParameterSpecificMinMaxValidation,
                    Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue,
                    Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue,
                    Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));
            }
            return returnResult;
        }

        /// <summary>
        /// Validate input low parameter value
        /// </summary>
        /// <param name="inputLow">Input low value</param>
        /// <param name="inputHigh">Input high value</param>
        /// <param name="sensorType">Sensor type</param>
        /// <param name="temperatureUnit">Temperature unit</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateInputLow(float inputLow, float inputHigh, SignalTypes sensorType, TemperatureUnits temperatureUnit)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));
            // The unit update is repeated here because this public method can be called on its
            // own, not only through the alarm checks.
            Definitions.Definitions.UpdateSensorTypeMapping(temperatureUnit);

            // inputLow is range-checked first. An out-of-range low value reports the sensor's full
            // min/max range in the else branch without looking at inputHigh at all.
            if (inputLow >= Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue
                && inputLow <= Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue)
            {
                // When inputHigh is itself out of range, the span test is skipped and returnResult
                // stays valid. The high value's error comes only from its own ValidateInputHigh
                // call.
                if (this.ValidateInputHigh(inputHigh, sensorType, temperatureUnit).IsValid)
                {
                    // The span is rounded to the sensor resolution before being compared with
                    // MinSpan. For example, with Resolution 1, high 50.04 and low 50 give 0.04,
                    // which rounds to 0.0, so any positive MinSpan fails.
                    var differenceValue = MathRound((inputHigh - inputLow),
                                                   Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);

                    if (differenceValue >= Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinSpan)
                    {
                        return returnResult;
                    }
                else
                    {
                        // Reached for any rounded span below MinSpan, including a negative one
                        // where low exceeds high. The helper picks the message from the sign of
                        // differenceValue.
                        returnResult = this.GetValidationAtDifferenInputLow(sensorType, differenceValue);
                    }
                }
            }
            else
            {
                returnResult.IsValid = false;

                returnResult.ValidationError = CF(string.Format(
                    ValidationMessages.ParameterSpecificMinMaxValidation,
                    Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue,
                    Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue,
                    Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));
            }
            return returnResult;
        }


        /// <summary>
        /// Get the validation error message differen according to the falling of inputLow value
        /// </summary>
        /// <param name="sensorType">This parameter indicates sensor type</param>
        /// <param name="difference">This parameter indicates difference of inputHigh and input low</param>
        /// <returns>This function returns the validation as per the falling of inputLow</returns>
        private ValidationResult GetValidationAtDifferenInputLow(SignalTypes sensorType, float difference)
        {
            // The result starts invalid because the only caller reaches this helper after the span
            // has already failed the MinSpan test.
            var returnResult = new ValidationResult(false, CF(string.Empty));
            // A negative difference means inputHigh lies below inputLow and gets the comparison
            // message. Zero, or a positive span smaller than MinSpan, gets the min-span message
            // carrying the sensor's MinSpan and unit.
            if (difference < 0)
            {
                returnResult.ValidationError = CF(string.Format(
                                        ValidationMessages.ParameterSpecificComparisionValidation,
                                        GeneratedResources.InputHigh_Label,
                                        GeneratedResources.InputLow_Label));

            }
            else
            {
                returnResult.ValidationError = CF(string.Format(
                               ValidationMessages.ParameterSpecificMinSpanValidation,
                               GeneratedResources.InputHigh_Label,
                               GeneratedResources.InputLow_Label,
                               Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinSpan,
                               Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));

            }

            return returnResult;
        }
        /// <summary>
        /// Validate output low
        /// </summary>
        /// <param name="outputLow">Value to validate</param>
        /// <param name="outputHigh">outputHigh</param>
        /// <param name="parameterId">Output Transfer function method parameter ID</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateOutputLow(float outputLow, float outputHigh, string parameterId)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));

            // Output limits are fixed current values rather than sensor table entries. outputLow
            // must lie within 3.5 to 20 mA inclusive, while outputHigh is checked separately
            // against 4 to 23 through ValidateMinMaxValue.
            if (outputLow >= 3.5f && outputLow <= 20f)
            {
                var difference = this.ValidateMinMaxValue(outputHigh,
                                                                  4f,
                                                                  23f);
                // An out-of-range outputHigh skips the span test and leaves this result valid, so
                // its error has to come from validating the high value itself.
                if (difference.IsValid)
                {
                    // The span is rounded to three decimals and must reach 0.001 mA. For example,
                    // low 4.0 and high 4.0004 round to 0.000 and fail with the min-span message.
                    // Low 4.2 and high 4.1 give -0.1 and fail with the comparison message.
                    float differenceValue = MathRound((outputHigh - outputLow),
                                                      3);

                    if (differenceValue < 0.001f)
                    {
                        returnResult.IsValid = false;

                        if (differenceValue < 0)
                        {
                            // parameterId selects the label pair. Exactly "OutputLow" uses the
                            // plain output labels; any other id, including null, uses the clamp
                            // labels.
                            returnResult.ValidationError =
                                        CF(string.Format(ValidationMessages.ParameterSpecificComparisionValidation,
                                            (parameterId == "OutputLow") ?
                                            GeneratedResources.OutputHigh_Label : GeneratedResources.OutputHighClamp_Label,
                                            (parameterId == "OutputLow") ?
                                            GeneratedResources.OutputLow_Label : GeneratedResources.OutputLowClamp_Label));
                        }
                        else
                        {
                            returnResult.ValidationError =
                                        CF(string.Format(ValidationMessages.ParameterSpecificMinSpanValidation,
                                            (parameterId == "OutputLow") ?
                                            GeneratedResources.OutputHigh_Label : GeneratedResources.OutputHighClamp_Label,
                                            (parameterId == "OutputLow") ?
                                            GeneratedResources.OutputLow_Label : GeneratedResources.OutputLowClamp_Label,
                                            0.001f, "mA"));
                        }
                    }
                }
            }
            else
            {
                returnResult.IsValid = false;
                // The range message always quotes the outputLow limits of 3.5 to 20 mA, never the
                // 4 to 23 limits used for outputHigh.
                returnResult.ValidationError = CF(string.Format(
                    ValidationMessages.ParameterSpecificMinMaxValidation,
                    3.5f,
                    20f,
                    "mA"));
            }
            return returnResult;
        }

        /// <summary>
        /// validates alarm trip
        /// </summary>
        /// <param name="alarmTrip">alarm trip value</param>
        /// <param name="inputLow">input low value</param>
        /// <param name="inputHigh">input High value</param>
        /// <param name="alarmType">alarm type</param>
        /// <param name="sensorType">sensor type</param>
        /// <param name="temperatureUnit">temperature unit</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateAlarmTrip(float alarmTrip, float inputHigh, float inputLow, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));
            Definitions.Definitions.UpdateSensorTypeMapping(temperatureUnit);

            // Only High and Low alarm types are checked. Any other type, such as Window, returns a
            // valid result without looking at alarmTrip.
            if (alarmType == AlarmTypes.High || alarmType == AlarmTypes.Low)
            {
                // The fallback hysteresis is 0.05 % of the sensor maximum, rounded to its
                // resolution; for example, MaxValue 1000 with Resolution 1 gives 0.5. It stays in
                // use when either input value fails validation.
                var hysteresisresolution = (float)Math.Round((Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue * 0.05 / 100.0), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);


                // ValidateInputHigh and ValidateInputLow each repeat the unit update, and
                // ValidateInputLow checks inputHigh again. With valid inputs, the limit becomes
                // the larger of the fallback and 0.1 % of the configured span.
                if (this.ValidateInputHigh(inputHigh, sensorType, temperatureUnit).IsValid)
                {
                    if (this.ValidateInputLow(inputLow, inputHigh, sensorType, temperatureUnit).IsValid)
                    {

                        hysteresisresolution = CalculateMinimumAcceptableHysteresisLimit(inputHigh, inputLow, sensorType);
                    }
                }

                // The trip range is narrowed by the hysteresis limit at both ends of the sensor
                // range. For example, MinValue -50, MaxValue 1000 and a limit of 0.5 give an
                // allowed trip range of -49.5 to 999.5, and the message quotes these narrowed
                // bounds.
                var overallMinAlarmAndHys = MathRound((Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue +
                                                     hysteresisresolution), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);

                var overallMaxAlarmAndHys = MathRound((Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue -
                                                     hysteresisresolution), Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);

                // The negated test is inclusive, so a trip lying exactly on either narrowed bound
                // passes.
                if (!(alarmTrip >= overallMinAlarmAndHys && alarmTrip <= overallMaxAlarmAndHys))
                {
                    returnResult.IsValid = false;
                    returnResult.ValidationError = CF(string.Format(
                         ValidationMessages.ParameterSpecificMinMaxValidation, overallMinAlarmAndHys, overallMaxAlarmAndHys, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));

                    return returnResult;
                }
             }

            return returnResult;
        }

        /// <summary>
        /// validates alarm hysteresis
        /// </summary>
        /// <param name="alarmHysteresis"> alarm hysteresis</param>
        /// <param name="inputHigh">input high</param>
        /// <param name="inputLow">input low</param>
        /// <param name="alarmType">alarm type</param>
        /// <param name="sensorType">sensor type</param>
        /// <param name="temperatureUnit">temperature unit</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateAlarmHysteresis(float alarmHysteresis, float inputHigh, float inputLow, float alarmTrip, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit)
        {
            string valError;
            var returnResult = new ValidationResult(true, CF(string.Empty));
            Definitions.Definitions.UpdateSensorTypeMapping(temperatureUnit);

            if (alarmType == AlarmTypes.High || alarmType == AlarmTypes.Low)
            {
                // This is the same 0.05 % fallback as in ValidateAlarmTrip. It is replaced below
                // by the span-based limit when both input values pass validation.
                var hysteresisresolution = MathRound(((float)(Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue * 0.05) / 100f),
                                                                                 Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                if (this.ValidateInputHigh(inputHigh, sensorType, temperatureUnit).IsValid)
                {
                    if (this.ValidateInputLow(inputLow, inputHigh, sensorType, temperatureUnit).IsValid)
                    {
                        hysteresisresolution = CalculateMinimumAcceptableHysteresisLimit(inputHigh, inputLow, sensorType);
                    }
                }
                // A hysteresis below the limit fails with a minimum-value message carrying the
                // limit and unit. For example, a limit of 0.5 rejects 0.4 and accepts 0.5.
                if (alarmHysteresis < hysteresisresolution)
                {
                    returnResult.IsValid = false;
                    returnResult.ValidationError = CF(string.Format(ValidationMessages.ValidationMinimumValue, hysteresisresolution, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));
                }
                else
                {
                    // The checks against the sensor range run only when the trip itself is valid.
                    // An invalid trip leaves this result valid, with its error reported by
                    // ValidateAlarmTrip.
                    if (this.ValidateAlarmTrip(alarmTrip, inputHigh, inputLow, alarmType, sensorType, temperatureUnit).IsValid)
                     {
                        if (alarmType == AlarmTypes.High)
                        {
                            // For a High alarm, the hysteresis is subtracted from the trip, and
                            // the rounded result must not fall under MinValue. For example,
                            // MinValue -50, trip -49 and hysteresis 2 give -51 and fail.
                            if ((float)Math.Round(alarmTrip - alarmHysteresis, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution) <
                                Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue)
                            {
                                returnResult.IsValid = false;
                                // valError renders as a label expression of the form trip label
                                // minus hysteresis label. It fills the parameter slot of the
                                // comparison message, and the sensor minimum fills the second
                                // slot.
                                valError = string.Format(
                                                     "{0} - {1}",
                                                     GeneratedResources.AlarmTrip_Label,
                                                     GeneratedResources.AlarmHysteresis_Label);

                                returnResult.ValidationError = CF(string.Format(ValidationMessages.ParameterSpecificComparisionValidation, valError, Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue));
                            }
                        }
                        else
                        {
                            // Only Low alarms reach this branch, because the outer test admits
                            // High and Low only. Trip plus hysteresis must not exceed MaxValue;
                            // for example, MaxValue 1000, trip 999 and hysteresis 2 give 1001 and
                            // fail with the lesser-comparison message.
                            if ((float)Math.Round(alarmTrip + alarmHysteresis, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution) >
                                Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue)
                            {
                                returnResult.IsValid = false;
                                valError = string.Format(
                                                      "{0} + {1}",
                                                      GeneratedResources.AlarmTrip_Label,
                                                      GeneratedResources.AlarmHysteresis_Label);

                                returnResult.ValidationError = CF(string.Format(ValidationMessages.ParameterSpecificComparisionValidationLesser, valError, Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue));
                            }
                        }
                    }
                }
            }
            return returnResult;
        }

        /// <summary>
        /// validates alarm High
        /// </summary>
        /// <param name="alarmHigh">alarm high</param>
        /// <param name="alarmType">alarm type</param>
        /// <param name="sensorType">sensor type</param>
        /// <param name="temperatureUnit">temperature unit</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateAlarmHigh(float alarmHigh, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));
            Definitions.Definitions.UpdateSensorTypeMapping(temperatureUnit);

            // Alarm high is only checked for Window alarms, and every other type returns valid at
            // once. The range test is inclusive, and alarmHigh is not compared with alarmLow here;
            // that comparison happens in ValidateAlarmLow.
            if (alarmType != AlarmTypes.Window)
            {
                return returnResult;
            }

            if (alarmHigh < Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue
                || alarmHigh > Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue)
            {
                returnResult.IsValid = false;
                returnResult.ValidationError = CF(string.Format(
                     ValidationMessages.ParameterSpecificMinMaxValidation,
                     Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue,
                     Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue,
                     Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));
            }
            return returnResult;
        }

        /// <summary>
        /// validates alarm Low
        /// </summary>
        /// <param name="alarmLow">alarm low</param>
        /// <param name="alarmHigh">alarm high</param>
        /// <param name="inputHigh">input high</param>
        /// <param name="inputLow">input low</param>
        /// <param name="alarmType">alarm type</param>
        /// <param name="sensorType">sensor type</param>
        /// <param name="temperatureUnit">temperature unit</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateAlarmLow(float alarmLow, float alarmHigh, float inputHigh,
                                                        float inputLow, AlarmTypes alarmType, SignalTypes sensorType, TemperatureUnits temperatureUnit)
        {

            var returnResult = new ValidationResult(true, CF(string.Empty));
            Definitions.Definitions.UpdateSensorTypeMapping(temperatureUnit);

            // Only Window alarms are checked. alarmLow must lie in the sensor range, while
            // alarmHigh is not range-checked here and only takes part in the span.
            if (alarmType != AlarmTypes.Window)
            {
                return returnResult;
            }

            if (alarmLow >= Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue
                && alarmLow <= Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue)
            {
                // The float arguments select the double overload of Math.Round, so difference is a
                // double. For example, with Resolution 1, high 80 and low 79.96 round to 0.0 and
                // get the min-span message. High 70 and low 80 give -10 and get the comparison
                // message.
                var difference = Math.Round(alarmHigh - alarmLow,
                                                  Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);

                if (difference >= Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinSpan)
                {
                    return returnResult;
                }
                else
                {
                    returnResult.IsValid = false;

                    returnResult.ValidationError = difference < 0 ? CF(string.Format(
                                        ValidationMessages.ParameterSpecificComparisionValidation,
                                        GeneratedResources.AlarmHigh_Label,
                                        GeneratedResources.AlarmLow_Label)) : CF(
                                string.Format(ValidationMessages.ParameterSpecificMinSpanValidation,
                                   GeneratedResources.AlarmHigh_Label,
                                   GeneratedResources.AlarmLow_Label,
                                   Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinSpan,
                                   Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));
                }
            }
            else
            {
                returnResult.IsValid = false;
                returnResult.ValidationError = CF(string.Format(
                          ValidationMessages.ParameterSpecificMinMaxValidation,
                          Definitions.Definitions.SensorTypeMappings[(int)sensorType].MinValue,
                          Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue,
                          Definitions.Definitions.SensorTypeMappings[(int)sensorType].Unit));

            }

            return returnResult;
        }

        /// <summary>
        /// method to determine the calculation on alarm hysteresis limit
        /// </summary>
        /// <param name="inputHigh">the end Temperature or Speed value at which the output should reach its maximum threshold</param>
        /// <param name="inputLow">the start Temperature or Speed value at which the output should reach its minimum threshold</param>
        /// <param name="sensorType">Speed or Temperature</param>
        /// <returns>internally calculated value on the hysteresis limit</returns>
        private float CalculateMinimumAcceptableHysteresisLimit(float inputHigh, float inputLow, SignalTypes sensorType)
        {
            // Both candidates are rounded to the sensor resolution before the larger one is taken,
            // and the span is rounded once before scaling. For example, MaxValue 1000, Resolution
            // 1, high 800 and low 100 give 0.5 and 0.7, returning 0.7. High 200 and low 100 give
            // 0.1 and return the 0.5 floor.
            var defaultCalculatedValue = (float)Math.Round(Definitions.Definitions.SensorTypeMappings[(int)sensorType].MaxValue * 0.05 / 100.0, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            var onCurrentDisplayHysteresisValue = (float)Math.Round(Math.Round(inputHigh - inputLow, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution) * 0.1 / 100.0, Definitions.Definitions.SensorTypeMappings[(int)sensorType].Resolution);
            return onCurrentDisplayHysteresisValue > defaultCalculatedValue ? onCurrentDisplayHysteresisValue : defaultCalculatedValue;

        }

        /// <summary>
        /// validates the user defined transfer function output values
        /// </summary>
        /// <param name="userDefinedTransferFunctionArray">user defined output values</param>
        /// <param name="transferFunction">transfer function</param>
        /// <returns>validation result</returns>
        public ValidationResult ValidateUserDefinedTransferFunctionOutputArray(float[] userDefinedTransferFunctionArray, TransferFunction transferFunction)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));
            // Non-user-defined transfer functions skip the array entirely. Otherwise a null array
            // throws in the foreach, and an empty one passes.
            if (transferFunction != TransferFunction.UserDefined)
            {
                return returnResult;
            }
            foreach (var variable in userDefinedTransferFunctionArray)
            {
                // The loop stops at the first out-of-range element and returns its result, so only
                // one error is reported even when several values fail.
                returnResult = this.ValidationUserDefinedTransferFunctionValue(variable);
                if (!returnResult.IsValid)
                {
                    return returnResult;
                }
            }
            return returnResult;

        }

        /// <summary>
        /// Prepares the Validation report for UserDefined Transfer Function
        /// </summary>
        /// <param name="variable">The variable on which validation to be done</param>
        /// <returns>Validation Report</returns>
        private ValidationResult ValidationUserDefinedTransferFunctionValue(float variable)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));
            // Accepted values are 0 to 100 inclusive, and 61166 is the only value outside that
            // range that passes. Every rejection carries the same 0 to 100 message with an empty
            // unit.
            if (variable < 0f || variable > 100f)
            {
                if (variable != 61166f)
                {
                    returnResult.IsValid = false;
                    returnResult.ValidationError = CF(string.Format(
                                            ValidationMessages.ParameterSpecificMinMaxValidation,
                                            "0",
                                            "100", string.Empty));
                }
            }
            return returnResult;
        }

        /// <summary>
        /// Validates the user defined input values
        /// checks for data from 0 to 100
        /// checks that 0 and 100 are present
        /// </summary>
        /// <param name="userDefinedTransferFunctionArray">user defined input array</param>
        /// <param name="transferFunction">transfer function</param>
        /// <returns>Validation Report</returns>
        public ValidationResult ValidateUserDefinedTransferFunctionInputArray(float[] userDefinedTransferFunctionArray, TransferFunction transferFunction)
        {
            var returnResult = new ValidationResult(true, CF(string.Empty));

            if (transferFunction != TransferFunction.UserDefined)
            {
                return returnResult;
            }
            // The query is deferred, so grouping happens only when the duplicate loop below
            // enumerates it, after every element has passed the range loop. It yields each value
            // that appears more than once; for example, {0, 50, 50, 100} yields 50.
            var duplicates = (from  v in userDefinedTransferFunctionArray
                              group v by v into g
                              where g.Count() > 1
                              select g.Key);

            // Both endpoints must appear as exact float values. An empty array, or one holding
            // 99.99 but not 100, fails with the mandatory-values message before any other check.
            if (userDefinedTransferFunctionArray.Contains(0f) &&
                userDefinedTransferFunctionArray.Contains(100f))
            {
                foreach (var item in userDefinedTransferFunctionArray)
                {
                    // Range errors take precedence over duplicate errors, because this loop
                    // returns on the first invalid element before duplicates are inspected.
                    returnResult = this.ValidationUserDefinedTransferFunctionValue(item);
                    if (!returnResult.IsValid)
                    {
                        return returnResult;
                    }
                }
                foreach (var duplicateEntries in duplicates)
                {

                    // Repeats of 61166 are allowed, so {0, 100, 61166, 61166} passes. Any other
                    // repeated value, including 0 or 100 itself, fails with the single
                    // user-defined input message.
                    if (duplicateEntries != 61166f)
                    {
                        returnResult.IsValid = false;
                        returnResult.ValidationError = CF(string.Format(ValidationMessages.UserDefinedTransferFunctionValidationValues,
                             InstructionAndOtherMessages.TransferFunctionUserDefinedInLabel));
                        return returnResult;
                    }
                }
            }
            else
            {
                returnResult.IsValid = false;
                returnResult.ValidationError = CF(ValidationMessages.UserDefinedTransferFunctionValidationMandatoryValues);
                return returnResult;
            }
            return returnResult;

        }

        /// <summary>
        /// Wraps the constant in a resource token so that it can be translated
        /// </summary>
        /// <param name="constant">The constant which has to be translated</param>
        /// <returns>Resource token</returns>
        private static ResourceToken CF(string constant)
        {
            // Every message in this class passes through here, so callers always receive a
            // ResourceToken rather than a raw string, including for valid results.
            return new ResourceToken(constant);
        }

        /// <summary>
        /// rounds value
        /// </summary>
        /// <param name="value">value</param>
        /// <param name="decimals">round decimals</param>
        /// <returns>rounded number</returns>
        private static float MathRound(float value, int decimals)
        {
            try
            {
                // Math.Round throws ArgumentOutOfRangeException when decimals lies outside 0 to
                // 15, so a sensor Resolution outside that range fails here. The catch rethrows it
                // as a plain Exception carrying only the original message.
                return (float)Math.Round(value, decimals);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

    }
}
