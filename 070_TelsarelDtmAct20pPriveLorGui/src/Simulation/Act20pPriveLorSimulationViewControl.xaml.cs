using System.Windows.Controls;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Simulation
{
    /// <summary>
    /// View of the simulation UI function: shows the page the Act20pPriveLorSimulationUiViewModel page selector holds.
    /// </summary>
    public partial class Act20pPriveLorSimulationViewControl : UserControl
    {
        public Act20pPriveLorSimulationViewControl()
        {
            InitializeComponent();
        }
    }
}
