// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): accepts whole numbers within an inclusive range.
using System.Globalization;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ValidatorNumericRangeSigned : IValidator
    {
        public ValidatorNumericRangeSigned(long minimum, long maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
            ErrorMessage = string.Empty;
        }

        public long Minimum { get; private set; }

        public long Maximum { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool IsValid(string parameterValue)
        {
            long value;
            if (!long.TryParse(parameterValue, NumberStyles.Integer, CultureInfo.CurrentCulture, out value))
            {
                ErrorMessage = string.Format(CultureInfo.CurrentCulture, "'{0}' is not a whole number.", parameterValue);
                return false;
            }

            if (value < Minimum || value > Maximum)
            {
                ErrorMessage = string.Format(CultureInfo.CurrentCulture, "The value must lie between {0} and {1}.", Minimum, Maximum);
                return false;
            }

            ErrorMessage = string.Empty;
            return true;
        }
    }
}
