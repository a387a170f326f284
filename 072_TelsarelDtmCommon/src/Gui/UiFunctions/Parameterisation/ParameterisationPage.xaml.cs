namespace Telsarel.Dtm.Common.Gui.UiFunctions.Parameterisation
{
    /// <summary>
    /// The parameterisation page the offline and online parameter functions select; the DTM UI view
    /// model creates it and sets the page view model as its data context.
    /// </summary>
    public partial class ParameterisationPage
    {
        public ParameterisationPage()
        {
            InitializeComponent();
        }
    }
}
