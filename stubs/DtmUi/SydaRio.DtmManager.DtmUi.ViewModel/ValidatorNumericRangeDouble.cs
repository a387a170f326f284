// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): accepts numbers within an inclusive range.
using System.Globalization;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ValidatorNumericRangeDouble : IValidator
    {
        public ValidatorNumericRangeDouble(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
            ErrorMessage = string.Empty;
        }

        public double Minimum { get; private set; }

        public double Maximum { get; private set; }

        public string ErrorMessage { get; private set; }

        public bool IsValid(string parameterValue)
        {
            double value;
            if (!double.TryParse(parameterValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                ErrorMessage = string.Format(CultureInfo.CurrentCulture, "'{0}' is not a number.", parameterValue);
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
