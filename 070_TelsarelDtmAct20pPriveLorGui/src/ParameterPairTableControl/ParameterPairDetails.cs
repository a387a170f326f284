/*
 * Holds one pair of double values, a main parameter and a child parameter, and raises
 * PropertyChanged whenever either of them actually changes, so that bound views can refresh.
 */
using System.ComponentModel;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    public class ParameterPairDetails : INotifyPropertyChanged
    {
        private double _childParameterValue;
        private double _mainParameterValue;

        public double MainParameterValue
        {
            get { return _mainParameterValue; }
            set
            {
                // Assigning the value already held returns early, so no change event is raised for
                // a repeated value.
                if (_mainParameterValue == value) return;
                _mainParameterValue = value;
                NotifyPropertyChanged("MainParameterValue");
            }
        }

        public double ChildParameterValue
        {
            get { return _childParameterValue; }
            set
            {
                if (_childParameterValue == value) return;
                _childParameterValue = value;
                NotifyPropertyChanged("ChildParameterValue");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name and does nothing while no handler is
        /// subscribed.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
