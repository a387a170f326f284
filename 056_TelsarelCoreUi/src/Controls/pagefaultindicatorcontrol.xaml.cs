/*
 * Shows a fault message with a progress-style bar, exposing three dependency properties: the
 * message, the bar brush and an indeterminate flag. Their defaults are the PageFaultMessage
 * resource string, a red brush and true.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telsarel.Core.Ui.Controls
{
    /// <summary>
    ///     Interaction logic for PageFaultIndicatorControl.xaml
    /// </summary>
    public partial class PageFaultIndicatorControl : UserControl
    {
        public PageFaultIndicatorControl()
        {
            InitializeComponent();
            // Pointing Root, not the control, at itself lets elements inside Root bind to these
            // properties, while the control keeps the DataContext it inherits from its parent.
            Root.DataContext = this;
        }

        //use for overriding the message
        public string FaultMessage
        {
            get { return (string) GetValue(FaultMessageProperty); }
            set { SetValue(FaultMessageProperty, value); }
        }

        public Brush BarColor
        {
            get { return (Brush) GetValue(BarColorProperty); }
            set { SetValue(BarColorProperty, value); }
        }

        public bool IsIndeterminate
        {
            get { return (bool) GetValue(IsIndeterminateProperty); }
            set { SetValue(IsIndeterminateProperty, value); }
        }

        public static readonly DependencyProperty FaultMessageProperty =
            DependencyProperty.Register("FaultMessage", typeof (string), typeof (PageFaultIndicatorControl),
                new PropertyMetadata(Properties.Resources.PageFaultMessage));

        /// <summary>
        /// The default brush is one instance, shared by every control that leaves BarColor unset.
        /// </summary>
        public static readonly DependencyProperty BarColorProperty =
            DependencyProperty.Register("BarColor", typeof (Brush), typeof (PageFaultIndicatorControl),
                new PropertyMetadata(new SolidColorBrush(Colors.Red)));

        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof (bool), typeof (PageFaultIndicatorControl),
                new PropertyMetadata(true));
    }
}
