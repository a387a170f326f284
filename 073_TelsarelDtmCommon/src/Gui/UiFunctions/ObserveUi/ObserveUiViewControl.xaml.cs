/*
 * Code-behind of the observe view: the constructor only loads the XAML-defined layout, and
 * ObserveUiFunction sets its data context.
 */
using System.Windows.Controls;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi
{
    /// <summary>
    /// Interaction logic for ObserveUiViewControl.xaml
    /// </summary>
    public partial class ObserveUiViewControl : UserControl
    {
        public ObserveUiViewControl()
        {
            InitializeComponent();
        }
    }
}
