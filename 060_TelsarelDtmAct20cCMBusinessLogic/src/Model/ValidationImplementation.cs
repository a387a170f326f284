 /*
  * Validates alarm limits, generic min/max values and the device tag; each method returns null
  * when the value is acceptable and a message otherwise. Each of the three alarm checks first
  * requires the value to lie within its own Minimum and Maximum, then requires it not to be below
  * the next lower limit. Together they keep LowLow at or below Low, Low at or below High, and High
  * at or below HighHigh. A range failure is reported before an ordering failure.
  */
 using System;
using System.Collections.Generic;
using System.Text;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    internal class ValidationImplementation : IValidationImplementation
    {
        public string ValidateHighHighLimitAlarmLevel(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter)
        {
            string validationErrorMessage;
            if (!ValidationHelperFunctions.ValidateMinMax<int>(targetParameter, out validationErrorMessage))
            {
                return validationErrorMessage;
            }

            // The comparison expects HighLimitAlarmLevel to be among referencingParameters, since
            // it is looked up there by id.
            ParameterCore lowHighLimitAlarmLevel = referencingParameters.GetParameter(Constants.HighLimitAlarmLevel);
            if (!ValidationHelperFunctions.ValidateNotLessThan<int>(targetParameter, lowHighLimitAlarmLevel, out validationErrorMessage))
            {
                return validationErrorMessage;
            }

            return null;
        }

        /// <summary>
        /// Checks only against LowLimitAlarmLevel; the relation to HighHigh is enforced when
        /// HighHigh itself is validated.
        /// </summary>
        public string ValidateHighLimitAlarmLevel(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter)
        {
            string validationErrorMessage;
            if (!ValidationHelperFunctions.ValidateMinMax<int>(targetParameter, out validationErrorMessage))
            {
                return validationErrorMessage;
            }

            ParameterCore lowLimitAlarmLevel = referencingParameters.GetParameter(Constants.LowLimitAlarmLevel);
            if (!ValidationHelperFunctions.ValidateNotLessThan<int>(targetParameter, lowLimitAlarmLevel, out validationErrorMessage))
            {
                return validationErrorMessage;
            }

            return null;
        }

        /// <summary>
        /// Completes the bottom of the chain: LowLimit must not be below LowLowLimit, which has no
        /// lower neighbour of its own in this class.
        /// </summary>
        public string ValidateLowLimitAlarmLevel(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter)
        {
            string validationErrorMessage;
            if (!ValidationHelperFunctions.ValidateMinMax<int>(targetParameter, out validationErrorMessage))
            {
                return validationErrorMessage;
            }

            ParameterCore lowLowLimitAlarmLevel = referencingParameters.GetParameter(Constants.LowLowLimitAlarmLevel);
            if (!ValidationHelperFunctions.ValidateNotLessThan<int>(targetParameter, lowLowLimitAlarmLevel, out validationErrorMessage))
            {
                return validationErrorMessage;
            }
            
            return null;
        }

        /// <summary>
        /// Generic range check for any comparable T; the message is discarded on success, so null
        /// means valid.
        /// </summary>
        public string ValidateMinMaxValues<T>(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter) where T : IComparable
        {
            string validationErrorMessage;
            return ValidationHelperFunctions.ValidateMinMax<T>(targetParameter, out validationErrorMessage) ? null : validationErrorMessage;
        }

        public string ValidateDeviceTag(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter)
        {
            string deviceTag = targetParameter.GetProperty<string>(Constants.ParameterPropertyIds.Value);
            // Length is measured in UTF-8 bytes, not characters, so a tag with non-ASCII
            // characters can exceed MaximumDeviceTagLength with fewer characters. The value must
            // be non-null, because GetByteCount rejects null.
            return Encoding.UTF8.GetByteCount(deviceTag) <= Constants.MaximumDeviceTagLength ? null : ValidationMessages.StringTooLong;
        }
    }
}
