/*
 * Code-behind for a read-only table view; its constructor only builds the layout declared in the
 * matching XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    /// <summary>
    /// Interaction logic for ParameterPairReadOnlyTableControl.xaml
    /// </summary>
    public partial class ParameterPairReadOnlyTableControl : UserControl
    {
        public ParameterPairReadOnlyTableControl()
        {
            InitializeComponent();
        }
    }
}
