namespace Telsarel.Dtm.Act20cGwt1.Gui.Views
{
    /// <summary>
    /// The page's controls bind to the view model handed in as data context.
    /// </summary>
    public partial class UpdateStationConfigurationView
    {
        public UpdateStationConfigurationView(object viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
