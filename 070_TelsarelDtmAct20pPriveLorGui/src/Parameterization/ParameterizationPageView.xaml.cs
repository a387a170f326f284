/*
 * Code-behind for a user control that only loads its XAML-defined content through
 * InitializeComponent and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    public partial class ParameterizationPageView : UserControl, IComponentConnector
    {
        #region Constructor

        public ParameterizationPageView()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
