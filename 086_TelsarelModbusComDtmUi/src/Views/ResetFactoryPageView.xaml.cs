/*
 * Hosts the reset-to-factory page as an ICoreView. View returns the control itself, and ViewModel
 * is fixed by the constructor after the XAML is loaded.
 */
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;

namespace Telsarel.ModbusCom.Dtm.Ui.Views
{
    /// <summary>
    /// Interaction logic for ResetFactoryPageView.xaml
    /// </summary>
    public partial class ResetFactoryPageView : UserControl, ICoreView
    {
        public ResetFactoryPageView(CoreViewModel viewModel)
        {
            InitializeComponent();
            this.ViewModel = viewModel;
        }

        public UserControl View => this;
        public ICoreViewModel ViewModel { get; }
    }
}
