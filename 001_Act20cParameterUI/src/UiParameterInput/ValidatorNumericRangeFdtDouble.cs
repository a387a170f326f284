using SydaRio.DtmManager.DtmUi.ViewModel;
using System;
using System.Globalization;
using Act20cParameterUI.DtmIntegration;

namespace Act20cParameterUI.UiParameterInput
{
    /// <summary>
    /// validator for the numeric input
    /// </summary>
    internal class ValidatorNumericRangeFdtDouble : IValidator
    {
        public ValidatorNumericRangeFdtDouble( double min, double max, CultureInfo culture, int scale, TextResources textResources)
        {
            TextResource = textResources;
            Min = min;
            Max = max;
            ErrorText = string.Empty;
            CurrentCulture = culture;
            Scale = scale;
        }

        /// <summary>
        /// returns if is the value in the min/max boundaries defined in the constructor
        /// </summary>
        /// <param name="parameterValue">the value to check</param>
        /// <returns></returns>
        public bool IsValid(string parameterValue)
        {
            try
            {
                double res;
                long someLONG;

                // With no decimal places allowed, the input must be a plain whole number, with an
                // optional leading sign, in invariant culture before range checking, so "3.0" is
                // rejected here and "-3" is left to the range check.
                if ((Scale == 0)&&(!long.TryParse(parameterValue, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out someLONG)))
                {
                    ErrorText = string.Format(CurrentCulture,TextResource.TranslateText("TOOLTIP_NUMERIC_VALIDATOR_NOT_A_NUMBER"), Min, Max);
                    return false;
                }


                // Only surrounding spaces, a leading or trailing sign and a decimal point are
                // allowed; group separators and exponents fail, and the decimal separator comes
                // from CurrentCulture.
                if (!double.TryParse(parameterValue, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint, CurrentCulture, out res))
                {
                    ErrorText = string.Format(CurrentCulture,TextResource.TranslateText("TOOLTIP_NUMERIC_VALIDATOR_NOT_A_NUMBER"), Min, Max);
                    return false;
                }

                // Both bounds are inclusive.
                if (res >= Min && res <= Max)
                {
                    // Cleared on success so ErrorMessage does not keep text from an earlier failed
                    // check.
                    ErrorText = string.Empty;
                    return true;
                }
                else
                {
                    // Bounds are shown with Scale decimals, e.g. Min 0, Max 20, Scale 2 gives
                    // "0.00" and "20.00" in an English culture.
                    ErrorText = string.Format(Helper.CurrentCulture,TextResource.TranslateText("TOOLTIP_NUMERIC_VALIDATOR_OUT_OF_RANGE"), Min.ToString("F"+Scale, Helper.CurrentCulture), Max.ToString("F" + Scale, Helper.CurrentCulture));
                    return false;
                }

            }
            catch (FormatException)
            {
                //this error should not occur because we check the input first.
                ErrorText = TextResource.TranslateText("TOOLTIP_NUMERIC_VALIDATOR_NOT_A_NUMBER");
                return false;
            }
            catch (OverflowException)
            {
                //this error should not occur because we check the input first.
                ErrorText = string.Format(CurrentCulture,TextResource.TranslateText("TOOLTIP_NUMERIC_VALIDATOR_OUT_OF_RANGE"), Min.ToString("F" + Scale, Helper.CurrentCulture), Max.ToString("F" + Scale, Helper.CurrentCulture));
                return false;
            }
        }

        /// <summary>
        /// error message the control want to show (text will be provided by the provider)
        /// </summary>
        public string ErrorMessage
        {
            // Holds the text set by the last IsValid call, and is empty until a check fails.
            get
            {
                return ErrorText;
            }
        }

        /// <summary>
        /// calculated maximum
        /// </summary>
        public double Max { get; private set; }

        /// <summary>
        /// calculated minimum
        /// </summary>
        public double Min { get; private set; }

        /// <summary>
        /// the culture the min and max value has to be used with
        /// </summary>
        private readonly CultureInfo CurrentCulture;

        /// <summary>
        /// the precision the min and max value has to be used with
        /// </summary>
        private readonly int Scale;

        private readonly TextResources TextResource;

        /// <summary>
        /// error text for the current error
        /// </summary>
        private string ErrorText;
    }
}
