/*
 * Declares a supply-info view model that adds nothing to its base class.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.PR3114SupplyInfo
{
    public class PR3114SupplyInfoViewModel : MyApplicationViewViewModel
    {
    }
}
