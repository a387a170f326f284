using System.Windows.Controls;

namespace Telsarel.Dtm.TorteVo.Gui.Simulation
{
    /// <summary>
    /// View of the simulation UI function: shows the page the SimulationUiViewModel page selector holds.
    /// </summary>
    public partial class SimulationViewControl : UserControl
    {
        public SimulationViewControl()
        {
            InitializeComponent();
        }
    }
}
