/*
 * WPF user control code-behind whose constructor just loads the layout declared in its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Calibration
{
    /// <summary>
    /// Interaction logic for Act20pPriveLorCalibrationViewControl.xaml
    /// </summary>
    public partial class Act20pPriveLorCalibrationViewControl : UserControl
    {
        public Act20pPriveLorCalibrationViewControl()
        {
            // Builds the XAML-declared elements; without this call the control would render empty.
            InitializeComponent();
        }
    }
}
