/*
 * A busy overlay whose message and bar brush are dependency properties, defaulting to a localized
 * page-busy text and an orange brush.
 */
using System.Windows;
using System.Windows.Media;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// Interaction logic for PageBusyIndicatorControl.xaml
    /// </summary>
    public partial class PageBusyIndicatorControl
    {
        public PageBusyIndicatorControl()
        {
            InitializeComponent();
            // Setting the root element's DataContext to the control lets the XAML bind to
            // BusyMessage and BarColor directly, while the control itself keeps the DataContext it
            // inherits.
            Root.DataContext = this;
        }

        public static readonly DependencyProperty BusyMessageProperty =
            DependencyProperty.Register(
                nameof(BusyMessage), typeof (string), typeof (PageBusyIndicatorControl),
                new PropertyMetadata(UserInterfaceLabels.PageBusyMessage));

        public string BusyMessage
        {
            get { return (string) GetValue(BusyMessageProperty); }
            set { SetValue(BusyMessageProperty, value); }
        }

        /// <summary>
        /// The default brush is one instance shared by every control that does not set BarColor.
        /// </summary>
        public static readonly DependencyProperty BarColorProperty =
            DependencyProperty.Register(
                nameof(BarColor), typeof (Brush), typeof (PageBusyIndicatorControl),
                new PropertyMetadata(new SolidColorBrush(Colors.Orange)));

        public Brush BarColor
        {
            get { return (Brush) GetValue(BarColorProperty); }
            set { SetValue(BarColorProperty, value); }
        }
    }
}
