namespace ACT20MParameterInput.PR3114Identification
{
    using ACT20MParameterInput.DtmIntegration.Mapping;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// Defines the view model of the sample application.
    /// </summary>
    public class PR3114IdentificationViewModel : MyApplicationViewViewModel
    {
    }
}
