using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Telsarel.Dtm.Common.Gui
{
    /// <summary>
    /// The core notify property changed class cross different sub system to 
    /// implement INotifyPropertyChanged interface. 
    /// This class could used by single UI page, or several UI pages.
    /// </summary>
    public abstract class CoreNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set the modified value to UI and raise the event.
        /// Notice: In the setter, should not call the property itself. To avoid the recursion.
        /// This method is generic method to be used for different types of value.
        /// </summary>
        /// <typeparam name="T">Value data type.</typeparam>
        /// <param name="value">Reference of the current value.</param>
        /// <param name="newValue">New value to be replaced.</param>
        /// <param name="propertyName">Property name of the value to be modified.</param>
        protected void OnPropertyChanged<T>(ref T value, T newValue, [CallerMemberName] string propertyName = null)
        {
            // Two nulls count as unchanged, so no event is raised.
            if (value == null && newValue == null)
            {
                return;
            }
            // Equality is judged by newValue.Equals, so a type's Equals override decides whether
            // the event fires. A null replacing a non-null value always stores and raises.
            if (newValue != null && newValue.Equals(value))
            {
                return;
            }
            // The field is stored before the event so that handlers reading the property see the
            // new value.
            value = newValue;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Only get the property name then raise event.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
