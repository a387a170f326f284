/*
 * Exposes SelectedInput and ThreeWireSensing as bindable dependency properties and mirrors them
 * into a view model on LayoutRoot. A value change runs a static callback, which raises
 * PropertyChanged with the property name. The control listens to its own event and copies the
 * current value into the view model's SelectedSensorType or ThreeWireSensing. The constructor
 * fills the view model before it subscribes, so the view model starts in step and later changes
 * reach it through the event.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.TerminalConnection
{
    public partial class Act20pPriveLorTerminalConnectionControl : UserControl, INotifyPropertyChanged, IComponentConnector
    {
        /// <summary>
        /// The callback runs only when the value changes, so the constructor passes the default 0
        /// to the view model.
        /// </summary>
        public static readonly DependencyProperty SelectedInputProperty = DependencyProperty.Register("SelectedInput", typeof(int), typeof(Act20pPriveLorTerminalConnectionControl), new PropertyMetadata(0, new PropertyChangedCallback(OnSelectedInputPropertyChanged)));

        /// <summary>
        /// The same rule applies here: the callback passes on only a change away from true; the constructor passes the default.
        /// </summary>
        public static readonly DependencyProperty ThreeWireSensingProperty = DependencyProperty.Register("ThreeWireSensing", typeof(bool), typeof(Act20pPriveLorTerminalConnectionControl), new PropertyMetadata(true, new PropertyChangedCallback(OnThreeWireSensingPropertyChanged)));

        /// <summary>
        /// The view model receives this value as SelectedSensorType, not under the name
        /// SelectedInput.
        /// </summary>
        public int SelectedInput
        {
            get
            {
                return (int)this.GetValue(SelectedInputProperty);
            }
            set
            {
                this.SetValue(SelectedInputProperty, value);
            }
        }

        public bool ThreeWireSensing
        {
            get
            {
                return (bool)this.GetValue(ThreeWireSensingProperty);
            }
            set
            {
                this.SetValue(ThreeWireSensingProperty, value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Act20pPriveLorTerminalConnectionControl()
        {
            this.InitializeComponent();

            //sets the data context of this view.
            this.LayoutRoot.DataContext = new Act20pPriveLorTerminalConnectionControlViewModel { SelectedSensorType = this.SelectedInput, ThreeWireSensing = this.ThreeWireSensing };

            // The handler is subscribed only after DataContext is assigned, so every change it
            // forwards finds the view model in place. This event is the route from the
            // dependency-property callbacks to that view model.
            this.PropertyChanged += this.SelectedInputChanged;
        }

        /// <summary>
        /// Listeners get only the property name; the change arguments in e are not passed on.
        /// </summary>
        protected void OnPropertyChanged(string property, DependencyPropertyChangedEventArgs e)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        private static void OnSelectedInputPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Act20pPriveLorTerminalConnectionControl).OnPropertyChanged("SelectedInput", e);
        }

        private void SelectedInputChanged(object sender, PropertyChangedEventArgs e)
        {
            // Despite its name, this handler serves both properties, choosing by the name string
            // that the two static callbacks raise. It reads the property's current value instead
            // of the event data.
            if(e.PropertyName == "SelectedInput")
            {
                (this.LayoutRoot.DataContext as Act20pPriveLorTerminalConnectionControlViewModel).SelectedSensorType = this.SelectedInput;
            } else if(e.PropertyName == "ThreeWireSensing") {
                (this.LayoutRoot.DataContext as Act20pPriveLorTerminalConnectionControlViewModel).ThreeWireSensing = this.ThreeWireSensing;
            }
        }

        private static void OnThreeWireSensingPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as Act20pPriveLorTerminalConnectionControl).OnPropertyChanged("ThreeWireSensing", e);
        }

    }
}
