/*
 * Code-behind for the observe page: it loads its XAML, then keeps the injected view model and
 * returns itself as View to ICoreView consumers.
 */
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für ObservePageView.xaml
    /// </summary>
    public partial class ObservePageView : UserControl, ICoreView
    {
        public ObservePageView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        public UserControl View => this;

        public ICoreViewModel ViewModel { get; }
    }
}
