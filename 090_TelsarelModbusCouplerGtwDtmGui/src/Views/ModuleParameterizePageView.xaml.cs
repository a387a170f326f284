/*
 * Code-behind for the module parameterize WPF view, exposing itself and the injected view model
 * through ICoreView.
 */
using Telsarel.Core.Ui.Interfaces;
using System.Windows.Controls;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Views
{
    // Interaction logic for ModuleParameterizePageView.xaml
    public partial class ModuleParameterizePageView : UserControl, ICoreView
    {
        public ModuleParameterizePageView(ICoreViewModel viewModel)
        {
            InitializeComponent();

            ViewModel = viewModel;
        }

        /// <summary>
        /// Returns the control itself as the view.
        /// </summary>
        public UserControl View { get { return this; } }

        public ICoreViewModel ViewModel { get; }
    }
}
