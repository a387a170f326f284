/*
 * Checks alarm and sensor settings against per-sensor-type limits and returns a ValidationResult
 * with a user-facing message on failure. Each method starts from a valid result and marks it
 * invalid on the first rule broken, so a caller can run several checks independently. Every limit,
 * unit and rounding precision comes from Definitions.SensorTypeMappings, indexed by the integer
 * value of the sensor type. Window alarms use the high and low checks. High and low alarms use the
 * trip and hysteresis checks. The hysteresis check only judges a trip value that the trip check
 * would accept.
 */
using System;

using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;
using Telsarel.Dtm.TorteVo.Shared.Resources;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
  /// <summary>
  /// Holds no state, so calls may come in any order and repeat freely; all data comes from the
  /// arguments and the shared mapping table.
  /// </summary>
  class ValidationImplementationCore : IValidationImplementationCore
  {
    #region Public methods

    /// <summary>
    /// Note the argument order (low, high), which is the reverse of ValidateAlarmLow's (high, low).
    /// </summary>
    public ValidationResult ValidateAlarmHigh(float alarmLow, float alarmHigh, AlarmTypes alarmType, SignalTypes sensorType)
    {
      var result = new ValidationResult(true, null);
      // The allowed band is the sensor range shrunk by the minimum hysteresis at each end, rounded
      // to Resolution digits; with Min 0, Max 100, HysteresisMinValue 0.5 and Resolution 1, the
      // band is 0.5 to 99.5. Resolution is a digit count for Math.Round and must lie between 0 and
      // 15, or Math.Round throws.
      var minWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MinValue + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      var maxWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MaxValue - Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      // Limits of a high/low window are only checked for AlarmTypes.Window. Other alarm types use
      // ValidateAlarmTrip and ValidateAlarmHysteresis.
      if ((alarmType == AlarmTypes.Window))
      {
        // Only alarmHigh is range-checked here; ValidateAlarmLow range-checks alarmLow.
        if ((alarmHigh >= minWithHyst) && (alarmHigh <= maxWithHyst))
        {
          // An equal high and low fails too, since the window must have a positive width.
          if (alarmHigh <= alarmLow)
          {
            result.IsValid = false;
            result.ValidationError = ValidationMessages.AlarmWindowHighValidationMessage;
          }
          else if ((float)System.Math.Round(alarmHigh - alarmLow, Definitions.SensorTypeMappings[(int)sensorType].Resolution) < Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue)
          {
            result.IsValid = false;
            result.ValidationError = ValidationMessages.MinimumDifference + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.MinimumDifference_Part2 + ".";
          }
        }
        else
        {
          result.IsValid = false;
          // The range message quotes the rounded band, so it matches the limits actually tested.
          result.ValidationError = ValidationMessages.ParameterSpecificMinMaxValidationDeutschSpecific_Part1 + GeneratedResources.Alarm1High_Label + ValidationMessages.ParameterSpecificMinMaxValidation_Part2 + minWithHyst + ValidationMessages.To + maxWithHyst + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.ParameterSpecificMinMaxValidation_Part3 + ".";
        }

      }
      return result;
    }

    /// <summary>
    /// Passes unless the alarm type is High or Low, reset is AutoReset, and the trip lies inside
    /// the band; an out-of-band trip is left for ValidateAlarmTrip to report.
    /// </summary>
    public ValidationResult ValidateAlarmHysteresis(float alarmTrip, float alarmHysteresis, AlarmTypes alarmType, SignalTypes sensorType, AlarmResetTypes alarmResetType)
    {
      var result = new ValidationResult(true, null);
      var minWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MinValue + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      var maxWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MaxValue - Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      if ((alarmType == AlarmTypes.High) || (alarmType == AlarmTypes.Low))
      {
        if ((alarmResetType == AlarmResetTypes.AutoReset) && (alarmTrip >= minWithHyst) && (alarmTrip <= maxWithHyst))
        {
          // A hysteresis below the sensor's minimum fails at once with the minimum-hysteresis
          // message, before any direction-specific test.
          if (alarmHysteresis >= Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue)
          {
            float correctHysteresis;
            if (alarmType == AlarmTypes.High)
            {
              // For a high alarm the release point is trip minus hysteresis, and it must not fall
              // below the sensor minimum; with Min 0, trip 3 and hysteresis 5, the release point
              // is -2 and the value fails.
              if ((float)System.Math.Round(alarmTrip - alarmHysteresis, Definitions.SensorTypeMappings[(int)sensorType].Resolution) < Definitions.SensorTypeMappings[(int)sensorType].MinValue)
              {
                result.IsValid = false;
                result.ValidationError = ValidationMessages.AlarmHighValidationMessage_Part1 + Definitions.SensorTypeMappings[(int)sensorType].MinValue + Definitions.SensorTypeMappings[(int)sensorType].Unit + ".";
                // The largest usable hysteresis is the distance from the trip down to the sensor
                // minimum, 3 in the example above.
                correctHysteresis = (float)System.Math.Round(alarmTrip - Definitions.SensorTypeMappings[(int)sensorType].MinValue, Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                // When that distance exceeds the minimum hysteresis, the message offers a range
                // (0.5 to 3 in the example). Otherwise it names the single value that fits.
                if (correctHysteresis > Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue)
                {
                  result.ValidationError += ValidationMessages.HysteresisCorrectRangeMessage_Part1 + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue + ValidationMessages.To + correctHysteresis + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.HysteresisCorrectRangeMessage_Part2 + ".";
                }
                else
                {
                  result.ValidationError += ValidationMessages.HysteresisCorrectMessage_Part1 + correctHysteresis + Definitions.SensorTypeMappings[(int)sensorType].Unit + ".";
                }
              }
              // High alarms return here whether or not they passed, so the low branch is never
              // reached for them.
              return result;
            }

            if (alarmType == AlarmTypes.Low)
            {
              // For a low alarm the release point is trip plus hysteresis, and it must not exceed
              // the sensor maximum; with Max 100, trip 98 and hysteresis 5, the release point is
              // 103 and the value fails.
              if ((float)System.Math.Round(alarmTrip + alarmHysteresis, Definitions.SensorTypeMappings[(int)sensorType].Resolution) > Definitions.SensorTypeMappings[(int)sensorType].MaxValue)
              {
                result.IsValid = false;
                result.ValidationError = ValidationMessages.AlarmLowValidationMessage_Part1 + Definitions.SensorTypeMappings[(int)sensorType].MaxValue + Definitions.SensorTypeMappings[(int)sensorType].Unit + ".";
                // The largest usable hysteresis is the distance from the trip up to the maximum, 2
                // in the example above.
                correctHysteresis = (float)System.Math.Round(Definitions.SensorTypeMappings[(int)sensorType].MaxValue - alarmTrip, Definitions.SensorTypeMappings[(int)sensorType].Resolution);
                if (correctHysteresis > Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue)
                {
                  result.ValidationError += ValidationMessages.HysteresisCorrectRangeMessage_Part1 + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue + ValidationMessages.To + correctHysteresis + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.HysteresisCorrectRangeMessage_Part2 + ".";
                }
                else
                {
                  result.ValidationError += ValidationMessages.HysteresisCorrectMessage_Part1 + correctHysteresis + Definitions.SensorTypeMappings[(int)sensorType].Unit + ".";
                }
              }
              return result;
            }
            return result;
          }

          else
          {
            result.IsValid = false;
            result.ValidationError = ValidationMessages.MinimumHysteresis + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue + Definitions.SensorTypeMappings[(int)sensorType].Unit + ".";
            return result;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Mirrors ValidateAlarmHigh for the lower window limit, takes (high, low), and applies the
    /// same band and minimum gap.
    /// </summary>
    public ValidationResult ValidateAlarmLow(float alarmHigh, float alarmLow, AlarmTypes alarmType, SignalTypes sensorType)
    {
      var result = new ValidationResult(true, null);
      var minWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MinValue + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      var maxWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MaxValue - Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      if ((alarmType == AlarmTypes.Window))
      {
        if ((alarmLow >= minWithHyst) && (alarmLow <= maxWithHyst))
        {
          // An equal low and high fails, for the same zero-width reason as in ValidateAlarmHigh.
          if (alarmLow >= alarmHigh)
          {
            result.IsValid = false;
            result.ValidationError = ValidationMessages.AlarmWindowLowValidationMessage;
          }
          else if ((float)System.Math.Round(alarmHigh - alarmLow, Definitions.SensorTypeMappings[(int)sensorType].Resolution) < Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue)
          {
            result.IsValid = false;
            result.ValidationError = ValidationMessages.MinimumDifference + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.MinimumDifference_Part2 + ".";
          }
        }
        else
        {
          result.IsValid = false;
          result.ValidationError = ValidationMessages.ParameterSpecificMinMaxValidationDeutschSpecific_Part1 + GeneratedResources.Alarm1Low_Label + ValidationMessages.ParameterSpecificMinMaxValidation_Part2 + minWithHyst + ValidationMessages.To + maxWithHyst + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.ParameterSpecificMinMaxValidation_Part3 + ".";
        }

      }
      return result;
    }

    /// <summary>
    /// Applies only to High and Low alarms; Window alarms always pass here.
    /// </summary>
    public ValidationResult ValidateAlarmTrip(float alarmTrip, float alarmHysteresis, AlarmTypes alarmType, SignalTypes sensorType)
    {
      var result = new ValidationResult(true, null);
      var minWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MinValue + Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      var maxWithHyst = (float)Math.Round((Definitions.SensorTypeMappings[(int)sensorType].MaxValue - Definitions.SensorTypeMappings[(int)sensorType].HysteresisMinValue), Definitions.SensorTypeMappings[(int)sensorType].Resolution);
      if ((alarmType == AlarmTypes.High) || (alarmType == AlarmTypes.Low))
      {
        // Written as negated comparisons, so a NaN trip fails both tests and is reported as out of
        // range instead of slipping through.
        if (!(alarmTrip >= minWithHyst) || !(alarmTrip <= maxWithHyst))
        {
          result.IsValid = false;
          result.ValidationError = ValidationMessages.ParameterSpecificMinMaxValidationDeutschSpecific_Part1 + GeneratedResources.Alarm1Trip_Label + ValidationMessages.ParameterSpecificMinMaxValidation_Part2 + minWithHyst + ValidationMessages.To + maxWithHyst + Definitions.SensorTypeMappings[(int)sensorType].Unit + ValidationMessages.ParameterSpecificMinMaxValidation_Part3 + ".";
          return result;
        }
      }
      return result;
    }

    /// <summary>
    /// Only a potentiometer input is limited; every other sensor type passes.
    /// </summary>
    public ValidationResult ValidateMaxPotValue(float maxPotValue, SignalTypes sensorType)
    {
      var result = new ValidationResult(true, null);
      if (sensorType == SignalTypes.Potentiometer)
      {
        // The float is compared against the double literal 1.2, and 1.2f widens to a double
        // slightly above 1.2, so an entry of exactly 1.2 passes. The upper bound 500 is inclusive.
        if ((maxPotValue < 1.2) || (maxPotValue > 500f))
        {
          result.IsValid = false;
          // The limits in this message are fixed text, so they must be edited together with the
          // comparison above.
          result.ValidationError = ValidationMessages.MinMaxValidation + "1.2" + ValidationMessages.To + "500 KOhm" + ValidationMessages.MinMaxValidation_Part2 + ".";
          return result;
        }
      }

      return result;


    }

    public ValidationResult ValidateAlarmTripDelay(byte alarmTripDelay)
    {
      var result = new ValidationResult(true, null);
      // A byte is never below 0, so only values from 100 to 255 fail this check.
      if ((alarmTripDelay < 0) || (alarmTripDelay > 99))
      {
        result.IsValid = false;
        result.ValidationError = ValidationMessages.ParameterSpecificMinMaxValidation_Part1 + GeneratedResources.Alarm1TripDelay_Label + ValidationMessages.ParameterSpecificMinMaxValidation_Part2 + "0" + ValidationMessages.To + "99" + ValidationMessages.ParameterSpecificMinMaxValidation_Part3 + ".";
        return result;
      }

      return result;
    }

    public ValidationResult ValidateAlarmResetDelay(byte alarmResetDelay, AlarmResetTypes alarmResetType)
    {
      var result = new ValidationResult(true, null);
      // The reset delay is judged only for auto-reset alarms; for other reset types any byte
      // passes.
      if (alarmResetType == AlarmResetTypes.AutoReset)
      {
        if ((alarmResetDelay < 0) || (alarmResetDelay > 99))
        {
          result.IsValid = false;
          result.ValidationError = ValidationMessages.ParameterSpecificMinMaxValidation_Part1 + GeneratedResources.Alarm1ResetDelay_Label + ValidationMessages.ParameterSpecificMinMaxValidation_Part2 + "0" + ValidationMessages.To + "99" + ValidationMessages.ParameterSpecificMinMaxValidation_Part3 + ".";
          return result;
        }
      }

      return result;
    }

    /// <summary>
    /// Only the upper length limit is enforced, and text must not be null because Length is read
    /// directly.
    /// </summary>
    public ValidationResult ValidateStringLength(string text, byte minLength, byte maxLength)
    {
      var result = new ValidationResult(true, null);

      // A text exactly maxLength characters long passes; with maxLength 16, a 17-character text
      // fails.
      if (text.Length > maxLength)
      {
        result.IsValid = false;
        result.ValidationError = ValidationMessages.StringLengthValidation_Part1 + maxLength + ValidationMessages.StringLengthValidation_Part2;
      }

      return result;
    }

    #endregion
  }
}
