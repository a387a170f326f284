/*
 * Holds one terminal pin's number, description and group as bindable strings. Every setter raises
 * PropertyChanged with that property's name, so bound views refresh. The constructor assigns
 * through the setters, so construction takes the same path as a later edit.
 */
using System.ComponentModel;

namespace Telsarel.Dtm.TorteVo.Gui
{
    public class TerminalConnection : INotifyPropertyChanged
    {
        private string _pinNumber;      
        private string _pinDescription;
        private string _group;

        public event PropertyChangedEventHandler PropertyChanged;

        public TerminalConnection(string pinNumber, string pinDescription, string group)
        {
            PinNumber = pinNumber;
            PinDescription = pinDescription;
            Group = group;
        }

        public string PinNumber
        {
            get
            {
                return _pinNumber;
            }
            // Notifies on every assignment, even when the new value equals the old one.
            set
            {
                _pinNumber = value;
                NotifyPropertyChanged("PinNumber");
            }
        }

        public string PinDescription
        {
            get
            {
                return _pinDescription;
            }
            set
            {
                _pinDescription = value;
                NotifyPropertyChanged("PinDescription");
            }
        }

        public string Group
        {
            get
            {
                return _group;
            }
            set
            {
                _group = value;
                NotifyPropertyChanged("Group");
            }
        }

        /// <summary>
        /// The info string must match the property name exactly, or bindings on that property will
        /// not refresh.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            // Raises nothing while no handler is subscribed, as during construction.
            if(PropertyChanged != null)
            {
                PropertyChanged(this,new PropertyChangedEventArgs(info));
            }
        }

    }
}
