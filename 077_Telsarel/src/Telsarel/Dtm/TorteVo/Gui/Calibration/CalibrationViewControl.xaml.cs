using System.Windows.Controls;

namespace Telsarel.Dtm.TorteVo.Gui.Calibration
{
    /// <summary>
    /// Calibration view of the calibration UI function: the input to calibrate, its instructions and the Calibrate command of CalibrationUiViewModel.
    /// </summary>
    public partial class CalibrationViewControl : UserControl
    {
        public CalibrationViewControl()
        {
            InitializeComponent();
        }
    }
}
