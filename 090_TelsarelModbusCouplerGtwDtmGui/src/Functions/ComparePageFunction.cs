using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Called when the Compare page is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.DifferencePage)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl, IsModal = true)]
    public class ComparePageFunction : CoreComparePageFunction<ComparePageFunction>
    {

    }
}
