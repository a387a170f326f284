// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): an IP address parameter.
using System.Globalization;
using System.Net;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class IpAddressControlViewModel : TypedParameterControlViewModel<IPAddress>
    {
        public override void ApplyValueFromString(string value)
        {
            IPAddress address;
            if (IPAddress.TryParse(value, out address))
            {
                Value = address;
                Valid = true;
                ValidatorError = string.Empty;
            }
            else
            {
                Valid = false;
                ValidatorError = string.Format(CultureInfo.InvariantCulture, "'{0}' is not an IP address.", value);
            }
        }

        public override string ConvertValueToString()
        {
            return Value == null ? string.Empty : Value.ToString();
        }
    }
}
