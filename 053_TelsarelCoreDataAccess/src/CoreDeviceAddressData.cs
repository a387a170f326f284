/*
 * Carries a list of device address entries that check themselves as they are edited. When setting
 * Value on a DeviceAddressDetail raises PropertyChanged, the entry's own handler runs Validate,
 * which sets Error. A change to Error then sets HasError, so HasError follows whether Error is
 * non-empty. Number addresses must parse as an integer within Min..Max inclusive, and IP addresses
 * are checked by a shared helper.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess
{
    public class CoreDeviceAddressData : CoreData
    {
        public List<DeviceAddressDetail> DeviceAddressDetails;

        public CoreDeviceAddressData() : base()
        {
            DeviceAddressDetails = new List<DeviceAddressDetail>();
        }
    }

    public class DeviceAddressDetail : CoreNotifyPropertyChanged
    {
        private string _label;
        private string _descriptor;
        private string _value;

        private int _min;
        private int _max;

        private AddressDataTypeInfo _addressTypeInfo;
        private bool _hasError;
        private string _error;

        private string[] _addressList;

        /// <summary>
        /// Listening to its own event is what ties Validate and HasError to property changes;
        /// without it Error and HasError would never be updated.
        /// </summary>
        public DeviceAddressDetail() : base()
        {
            this.PropertyChanged += CoreData_PropertyChanged;
        }

        public string Label { get { return _label; } set { OnPropertyChanged(ref _label, value, "Label"); } }
        public string Descriptor { get { return _descriptor; } set { OnPropertyChanged(ref _descriptor, value, "Descriptor"); } }
        public string Value { get { return _value; } set { OnPropertyChanged(ref _value, value, "Value"); } }

        public int Min { get { return _min; } set { OnPropertyChanged(ref _min, value, "Min"); } }
        public int Max { get { return _max; } set { OnPropertyChanged(ref _max, value, "Max"); } }
        public bool HasError { get { return _hasError; } set { OnPropertyChanged(ref _hasError, value, "HasError"); } }
        public AddressDataTypeInfo AddressTypeInfo { get { return _addressTypeInfo; } set { OnPropertyChanged(ref _addressTypeInfo, value, "AddressTypeInfo"); } }
        public string Error { get { return _error; } set { OnPropertyChanged(ref _error, value, "Error"); } }
        public string[] AddressList { get { return _addressList; } set { OnPropertyChanged(ref _addressList, value, "AddressList"); } }

        /// <summary>
        /// For any AddressTypeInfo other than Number or IpAddress, Error is left as it was.
        /// Example: with Min 1 and Max 10, "12" parses but exceeds Max, so Error becomes the
        /// out-of-limit text formatted with 1 and 10, while "abc" fails to parse and gets the
        /// invalid-value text.
        /// </summary>
        private void Validate()
        {
            // Validation for Station Address
            if (_addressTypeInfo == AddressDataTypeInfo.Number)
            {
                int val;
                if (!int.TryParse(this.Value, out val))
                {
                    Error = Properties.Resources.InvalidValueError;
                }
                else if ((val < Min) || (val > Max))
                {
                    Error = string.Format(Properties.Resources.OutofLimitValueError, this.Min, this.Max);
                }
                else
                {
                    // An empty string rather than null marks a valid value, and HasError then
                    // turns false.
                    Error = string.Empty;
                }
            }
            else if (_addressTypeInfo == AddressDataTypeInfo.IpAddress)
            {
                if (!Shared.Utilities.IsIpAddressValid(this.Value))
                {
                    // Both resource texts are joined with ". " so the user sees the general and
                    // the IP-specific reason together.
                    Error = Properties.Resources.InvalidValueError + ". " + Properties.Resources.InvalidIPAddressError;
                }
                else
                {
                    Error = string.Empty;
                }
            }
        }

        /// <summary>
        /// Only a change to Value reruns Validate, so changing Min, Max or AddressTypeInfo leaves
        /// Error as it is until Value changes again.
        /// </summary>
        private void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Value":
                    Validate();
                    break;

                case "Error":
                    HasError = !string.IsNullOrEmpty(Error);
                    break;
            }
        }
    }
}
