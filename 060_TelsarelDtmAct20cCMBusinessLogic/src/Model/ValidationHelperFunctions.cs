 /*
  * Provides shared checks for the validation callbacks. Each reads properties of ParameterCore
  * objects and returns true when the value passes; on failure the caller shows the message
  * returned through the out parameter.
  */
 using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Act20cCM.Shared.Resources;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    internal static class ValidationHelperFunctions
    {
         public static bool ValidateMinMax<T>(ParameterCore targetParameter, out string validationErrorMessage) where T : System.IComparable
         {
            // The message is set even when the check passes; callers read it only when false is
            // returned.
            validationErrorMessage = ValidationMessages.ValueOutOfRange;

            T minVal = targetParameter.GetProperty<T>(Constants.ParameterPropertyIds.Minimum);
            T maxVal = targetParameter.GetProperty<T>(Constants.ParameterPropertyIds.Maximum);
            T curVal = targetParameter.GetProperty<T>(Constants.ParameterPropertyIds.Value);

            // Both bounds are inclusive: with Minimum 0, Maximum 100 and Value 100 the result is
            // true, while Value 101 gives false.
            return (curVal.CompareTo(minVal) >= 0) && (curVal.CompareTo(maxVal) <= 0);
         }
        public static bool ValidateNotLessThan<T>(ParameterCore targetParameter, ParameterCore referenceParameter, out string validationErrorMessage) where T : System.IComparable
        {
            validationErrorMessage = null;

            T targetValue = targetParameter.GetProperty<T>(Constants.ParameterPropertyIds.Value);
            T referenceValue = referenceParameter.GetProperty<T>(Constants.ParameterPropertyIds.Value);

            var result = targetValue.CompareTo(referenceValue) >= 0;

            if (!result)
            {
                // The failure message names the reference parameter, using the ConstantValue of
                // its Name resource token formatted into NotLessThan.
                var lowLowLimitId = referenceParameter.GetProperty<SydaRio.DtmManager.Globalization.ResourceToken>(Constants.ParameterPropertyIds.Name).ConstantValue;
                validationErrorMessage = string.Format(ValidationMessages.NotLessThan, lowLowLimitId);
            }

            return result;
        }
    }
}
