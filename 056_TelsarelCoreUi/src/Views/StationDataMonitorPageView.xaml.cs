using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace Telsarel.Core.Ui.Views
{
    /// <summary>
    /// The monitor of the devices connected to a station.
    /// </summary>
    public partial class StationDataMonitorPageView : UserControl, ICoreView
    {
        public StationDataMonitorPageView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            ViewModel = viewModel;
        }

        public UserControl View => this;

        public ICoreViewModel ViewModel { get; }
    }
}
