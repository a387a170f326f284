using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Common.Gui.UiFunctions.ObserveUi;

namespace Telsarel.Dtm.TorteVo.Gui.TorteVoObserve
{
   //
    // Summary:
    //     Uitfunctonobserveui implementation for TorteVo
    [DtmUserInterfaceFunction(16)]
    [DtmUserInterfaceFunctionControl(UiControlType.MdiDialogWindow)]
    public class TorteVoObserveUiFunction : ObserveUiFunction
    {
        //
        // Summary:
        //     This class represents an observe ui function
        public TorteVoObserveUiFunction()
            : base(new TorteVoObserveUiViewModel())
        {
        }
    }
}
