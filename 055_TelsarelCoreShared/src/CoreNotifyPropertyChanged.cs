/*
 * Base for change notification: a derived setter passes its backing field by ref, and the generic
 * overload stores the new value and raises PropertyChanged only when it differs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Telsarel.Core.Shared
{
    public abstract class CoreNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

       [JetBrains.Annotations.NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged<T>(ref T value, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (value == null && newValue == null)
                return;
            // Equals is called on newValue because the old value may be null; a non-null old value
            // replaced by null falls through and notifies.
            if (newValue != null && newValue.Equals(value))
                return;

            value = newValue;
            OnPropertyChanged(propertyName);
        }

        [JetBrains.Annotations.NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers the null-conditional skips raising.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
