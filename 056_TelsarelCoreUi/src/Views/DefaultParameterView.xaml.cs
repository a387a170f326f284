/*
 * Code-behind for the default parameter view: it loads its XAML, then keeps the injected view
 * model and returns itself as View to ICoreView consumers.
 */
using System.Windows;
using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// Interaktionslogik für DefaultParameterView.xaml
    /// </summary>
    public partial class DefaultParameterView : UserControl, ICoreView
    {        
        public DefaultParameterView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        public UserControl View => this;

        public ICoreViewModel ViewModel { get; }
    }
}
