using System.Windows.Controls;
using Telsarel.Core.Ui.Interfaces;

namespace VoltageMonitor.Dtm.Gui.Views
{
    /// <summary>
    /// View component which holds the DTM's detail view for monitoring the DTM's process data.
    /// </summary>
    public partial class VoltageMonitorObservePageView : ICoreView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VoltageMonitorObservePageView"/> class.
        /// </summary>
        /// <param name="viewModel">The related view model.</param>
        public VoltageMonitorObservePageView(ICoreViewModel viewModel)
        {
            InitializeComponent();
            // The view model cannot be replaced later, since the property has no setter, so the
            // instance passed in here is the one this view always exposes.
            ViewModel = viewModel;
        }

        /// <inheritdoc />
        public UserControl View => this;

        /// <inheritdoc />
        public ICoreViewModel ViewModel { get; }
    }
}
