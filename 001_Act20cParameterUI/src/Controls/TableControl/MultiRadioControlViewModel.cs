/*
 * Holds a DeviceStatus as its member name and accepts new values only when they parse as a
 * DeviceStatus.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;

namespace Act20cParameterUI.Controls.TableControl
{
    /// <summary>
    /// One row of the diagnosis table: the chosen DeviceStatus, kept as its member name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MultiRadioControlViewModel : TypedParameterControlViewModel<string>
    {
        public override void ApplyValueFromString(string value)
        {
            DeviceStatus status;
            // This TryParse overload is case sensitive, so "failure" fails while "Failure" passes.
            // Numeric strings also parse and are stored as the member name.
            if (Enum.TryParse(value, out status))
            {
                Value = Enum.GetName(typeof(DeviceStatus), status);
                Valid = true;
                ValidatorError = string.Empty;
            }
            else
            {
                Valid = false;
                // A failed parse leaves Value unchanged and sets only the error.
                ValidatorError = string.Format(System.Globalization.CultureInfo.InvariantCulture, "'{0}' is no device status.", value);
            }
        }

        public override string ConvertValueToString()
        {
            return Value;
        }
    }
}
