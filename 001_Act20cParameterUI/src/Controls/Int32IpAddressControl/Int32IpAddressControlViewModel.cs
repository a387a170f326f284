namespace Act20cParameterUI.Controls.Int32IpAddressControl
{
    using System;
    using System.Net;
    using System.Runtime.CompilerServices;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// The view model for a <see cref="Int32IpAddressControl"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Int32IpAddressControlViewModel : IpAddressControlViewModel
    {
        /// <summary>
        /// Gets or sets the value to save back to the device.
        /// </summary>
        public IPAddress WorkingDataValue { get; set; }

        /// <summary>
        /// Parses the specified string <paramref name="value"/> and stores IP address parameter <see cref="ViewModelElement.Value"/> if successful.
        /// </summary>
        /// <param name="value">The text as string for the value change.</param>
        public override void ApplyValueFromString(string value)
        {
            IPAddress ipAddress;
            // IPAddress.TryParse also accepts short forms, so "1" parses as 0.0.0.1.
            if (IPAddress.TryParse(value, out ipAddress))
            {
                this.Value = ipAddress;
                this.Valid = true;
                this.ValidatorError = string.Empty;
            }
            else
            {
                // Is not a valid IP address
                this.Valid = false;
                this.ValidatorError = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Parameter value {0} is invalid IP address format.", value);
            }
        }

        /// <summary>
        /// Converts the <see cref="IpAddressControlViewModel.Value"/> to a string that can be stored in the device.
        /// </summary>
        /// <returns>The converted value.</returns>
        public override string ConvertValueToString()
        {
            return ((BitConverter.ToUInt32(this.Value.GetAddressBytes(), 0))).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
