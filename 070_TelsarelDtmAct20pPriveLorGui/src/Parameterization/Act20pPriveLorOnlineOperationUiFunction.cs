/*
 * Online counterpart of the offline function: it is registered as user interface function 6 with
 * WPF and takes the online view model and view delegate from the GUI factory, which defaults to
 * Act20pPriveLorGuiFactory.
 */
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization
{
    [DtmUserInterfaceFunction(6)]
    [DtmUserInterfaceFunctionControl(UiControlType.WPF)]
    public class Act20pPriveLorOnlineOperationUiFunction : ParameterizeUiFunctionBase
    {
        public Act20pPriveLorOnlineOperationUiFunction()
            : this(new Act20pPriveLorGuiFactory())
        {
        }
        public Act20pPriveLorOnlineOperationUiFunction(IGuiFactory guiFactory)
            : base(guiFactory.CreateOnlineParameterUiViewModel(), guiFactory.CreateOnlineParameterUiView)
        {
        }
    }
}
