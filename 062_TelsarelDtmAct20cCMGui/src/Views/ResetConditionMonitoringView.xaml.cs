namespace Telsarel.Dtm.Act20cCM.Gui.Views
{
    /// <summary>
    /// The check boxes and buttons bind to the view model handed in as data context.
    /// </summary>
    public partial class ResetConditionMonitoringView
    {
        public ResetConditionMonitoringView(object viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
