using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.TemperatureMonitor.Dtm.Gui.Functions
{
    /// <summary>
    /// Represents the function of a DTM's comparison page.
    /// </summary>
    [DtmUserInterfaceFunction(Constant.ComparePageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = true)]
    public class ComparePageFunction : CoreComparePageFunction<ComparePageFunction>
    {
    }
}
