using System.Windows.Controls;

namespace Telsarel.Dtm.TorteVo.Gui.TorteVoObserve
{
    /// <summary>
    /// View of the observe page: shows the controls the TorteVoObserveUiPageViewModel creates.
    /// </summary>
    public partial class TorteVoObserveUiPageView : UserControl
    {
        public TorteVoObserveUiPageView()
        {
            InitializeComponent();
        }
    }
}
