using System.Windows.Controls;

namespace Telsarel.Dtm.TorteVo.Gui.ResetFactoryDefaults
{
    /// <summary>
    /// View of the reset-factory-defaults UI function: the restore command of ResetFactoryDefaultsUiViewModel.
    /// </summary>
    public partial class ResetFactoryDefaultsViewControl : UserControl
    {
        public ResetFactoryDefaultsViewControl()
        {
            InitializeComponent();
        }
    }
}
