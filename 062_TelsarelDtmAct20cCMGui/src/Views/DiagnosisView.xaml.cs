namespace Telsarel.Dtm.Act20cCM.Gui.Views
{
    /// <summary>
    /// The page's controls bind to the view model handed in as data context.
    /// </summary>
    public partial class DiagnosisView
    {
        public DiagnosisView(object viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
