using System.ComponentModel;
using System.Windows;

namespace Telsarel.Dtm.Common.Gui.Controls.Gauge
{
    /// <summary>
    /// A view model attached to a view element: it follows the element's data context (and that data context's
    /// property changes) and the element's size.
    /// </summary>
    public abstract class AttachedViewModelBase : INotifyPropertyChanged
    {
        private FrameworkElement _attachedElement;
        private INotifyPropertyChanged _adaptedDataContext;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The element whose data context this view model adapts.</summary>
        public FrameworkElement AttachedElement
        {
            get => _attachedElement;
            set
            {
                if (_attachedElement != null)
                {
                    _attachedElement.DataContextChanged -= AttachedElement_DataContextChanged;
                    _attachedElement.SizeChanged -= AttachedElement_SizeChanged;
                }

                _attachedElement = value;
                if (_attachedElement != null)
                {
                    _attachedElement.DataContextChanged += AttachedElement_DataContextChanged;
                    _attachedElement.SizeChanged += AttachedElement_SizeChanged;
                }

                AdaptDataContext();
            }
        }

        /// <summary>The data context of the attached element; null while none is attached.</summary>
        public object DataContext => _attachedElement?.DataContext;

        /// <summary>The rendered width of the attached element; 0 while none is attached.</summary>
        protected double ElementWidth => _attachedElement?.ActualWidth ?? 0;

        protected abstract void AdaptedDataContextPropertyChanged(object sender, PropertyChangedEventArgs e);

        protected virtual void AttachedElement_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void AttachedElement_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AdaptDataContext();
        }

        private void AdaptDataContext()
        {
            if (_adaptedDataContext != null)
            {
                _adaptedDataContext.PropertyChanged -= AdaptedDataContextPropertyChanged;
            }

            _adaptedDataContext = DataContext as INotifyPropertyChanged;
            if (_adaptedDataContext != null)
            {
                _adaptedDataContext.PropertyChanged += AdaptedDataContextPropertyChanged;
            }

            OnPropertyChanged(string.Empty);
        }
    }
}
