/*
 * Holds one terminal pin's number, description and group as bindable values, raising
 * PropertyChanged with the property's name each time one is set so a bound view can refresh.
 */
using System.ComponentModel;

namespace Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels
{
    public class TerminalConnection : INotifyPropertyChanged
    {
        private string _group;
        private string _pinDescription;
        private string _pinNumber;

        /// <summary>
        /// Values go through the setters, but no handler can be attached yet, so no event is raised
        /// here.
        /// </summary>
        public TerminalConnection(string pinNumber, string pinDescription, string group)
        {
            PinNumber = pinNumber;
            PinDescription = pinDescription;
            Group = group;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public string Group
        {
            get { return _group; }
            set
            {
                _group = value;
                // The setter raises the event even when the new value equals the old one; the name
                // string must match the property name for bindings to react.
                NotifyPropertyChanged("Group");
            }
        }

        public string PinDescription
        {
            get { return _pinDescription; }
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
        
        /// <summary>
        /// With no subscribers the event is null, so the check skips raising it.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion
    }
}
