/*
 * Holds a terminal's pin number, description and group name for display, and raises
 * PropertyChanged on every assignment so a bound view updates when the view model relabels a pin.
 */
using System.ComponentModel;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.TerminalConnection
{
    public class TerminalConnectionPinDetails : INotifyPropertyChanged
    {
        private string _group;
        private string _pinDescription;
        private string _pinNumber;

        /// <summary>
        /// Assigns through the properties, but no handler can be attached yet, so construction
        /// raises no event that anyone receives.
        /// </summary>
        public TerminalConnectionPinDetails(string pinNumber, string pinDescription, string group)
        {
            PinNumber = pinNumber;
            PinDescription = pinDescription;
            Group = group;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Group
        {
            get { return _group; }
            set
            {
                _group = value;
                NotifyPropertyChanged("Group");
            }
        }

        public string PinDescription
        {
            get { return _pinDescription; }
            // There is no equality check, so assigning the same text, including null, still raises
            // a change event.
            set
            {
                _pinDescription = value;
                NotifyPropertyChanged("PinDescription");
            }
        }

        public string PinNumber
        {
            get { return _pinNumber; }
            set
            {
                _pinNumber = value;
                NotifyPropertyChanged("PinNumber");
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
