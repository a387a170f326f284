/*
 * Code-behind for a WPF user control that simulates two alarms. The constructor builds the control
 * from its markup. Each alarm has an On and an Off radio button and a pair of Start and Stop
 * buttons, held as internal fields so that other code in the assembly can reach them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Telsarel.Dtm.TorteVo.Gui.Simulation
{
    /// <summary>
    /// Interaction logic for SimulationPage.xaml
    /// </summary>
    public partial class SimulationPage : UserControl
    {
        public SimulationPage()
        {
            // Loads the markup into this control, so it must stay the first call in the
            // constructor.
            InitializeComponent();
        }

        #region Private fields for ui elements used in code behind

        // Suppress code analisys warnings until private field are used
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RadioButton Alarm1On;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RadioButton Alarm1Off;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Button Alarm1SimulationStartButton;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Button Alarm1SimulationStopButton;
        /// <summary>
        /// Alarm 2 repeats the same four controls as alarm 1: an On/Off pair of radio buttons, then
        /// the Start and Stop buttons.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RadioButton Alarm2On;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal RadioButton Alarm2Off;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Button Alarm2SimulationStartButton;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Button Alarm2SimulationStopButton;
        #endregion
    }
}
