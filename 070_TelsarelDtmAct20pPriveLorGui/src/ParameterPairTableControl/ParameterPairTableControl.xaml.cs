/*
 * Code-behind for the parameter pair table view; its constructor only calls InitializeComponent to
 * build the layout declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Charts;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ParameterPairTableControl
{
    /// <summary>
    /// Interaction logic for ParameterPairTableControl.xaml
    /// </summary>
    public partial class ParameterPairTableControl : UserControl
    {
        public ParameterPairTableControl()
        {
            InitializeComponent();
        }
    }
}
