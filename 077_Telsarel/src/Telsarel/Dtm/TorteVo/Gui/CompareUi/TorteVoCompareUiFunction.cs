using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi;

namespace Telsarel.Dtm.TorteVo.Gui.CompareUi
{
    /// <summary>
    /// Compare UiFunction for the TorteVo device
    /// </summary>
    [DtmUserInterfaceFunction(14)]
    [DtmUserInterfaceFunctionControl(UiControlType.MdiDialogWindow, IsModal = true)]
    public class TorteVoCompareUiFunction : CompareUiFunctionBase
    {

    }
}
