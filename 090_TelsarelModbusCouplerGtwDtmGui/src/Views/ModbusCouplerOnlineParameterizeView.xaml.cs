/*
 * Code-behind for the online parameterize WPF view, which exposes itself and its injected view
 * model through ICoreView.
 */
using Telsarel.Core.Ui.Interfaces;
using System.Windows.Controls;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Views
{
    // Interaction logic for ModbusCouplerOnlineParameterizeView.xaml
    public partial class ModbusCouplerOnlineParameterizeView : UserControl, ICoreView
    {
        public ModbusCouplerOnlineParameterizeView(ICoreViewModel viewModel)
        {
            InitializeComponent();

            // Set once here, because the property has no setter.
            ViewModel = viewModel;
        }

        public UserControl View { get { return this; } }

        public ICoreViewModel ViewModel { get; }
    }
}
