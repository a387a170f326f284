/*
 * Code-behind for a WPF user control whose content is defined in its markup and loaded on
 * construction.
 */
using System.Collections.Concurrent;
using System.Windows.Controls;
using Telsarel.Dtm.Act20pPriveLor.Shared;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Simulation
{
  public partial class Act20pPriveLorSimulationPageView : UserControl
  {
    public Act20pPriveLorSimulationPageView()
    {
      // Builds the markup-defined content; named elements stay null until this call returns.
      InitializeComponent();
    }
  }
}
