using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Ui.Functions;

namespace VoltageMonitor.Dtm.Gui.Functions
{
    /// <summary>
    /// Represents the function of a DTM's Comparison page
    /// </summary>
    [DtmUserInterfaceFunction((int)DtmObjectIdGeneration.ComparePage)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = true)]
    public class ComparePageFunction : CoreComparePageFunction<ComparePageFunction>
    {
    }
}
