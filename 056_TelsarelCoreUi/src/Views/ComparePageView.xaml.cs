/*
 * Code-behind for the compare page: it loads its XAML, then keeps the injected view model and
 * returns itself as View to ICoreView consumers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für ComparePageView.xaml
    /// </summary>
    public partial class ComparePageView : UserControl, ICoreView
    {
        public ComparePageView(ICoreViewModel viewModel)
        {


            InitializeComponent();
            ViewModel = viewModel;
        }

        public UserControl View => this;

        public ICoreViewModel ViewModel { get; }
    }
}
