using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// The address table of a communication DTM's children.
    /// </summary>
    public partial class ChildListTableView : UserControl, ICoreView
    {
        public ChildListTableView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        public UserControl View => this;

        public ICoreViewModel ViewModel { get; }
    }
}
