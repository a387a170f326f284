// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): base of every view model element; raises PropertyChanging/PropertyChanged.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public abstract class ViewModelElement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ViewModelElementPropertyChangingEventArgs> PropertyChanging;

        /// <summary>Stores the value and raises the events when it differs from the current one.</summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            OnPropertyChanging(propertyName);
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual void OnPropertyChanging(string propertyName)
        {
            PropertyChanging?.Invoke(this, new ViewModelElementPropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Raises PropertyChanged for a property the derived class changed itself.</summary>
        protected void InvokePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
