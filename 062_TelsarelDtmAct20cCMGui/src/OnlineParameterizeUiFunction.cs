using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    /// <summary>
    /// The CM's online parameterize function (id 10, the id the business logic serves it under), built by
    /// CmGuiFactory.
    /// </summary>
    [DtmUserInterfaceFunction(10)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.UserControl)]
    public class OnlineParameterizeUiFunction : ParameterizeUiFunctionBase
    {
        public OnlineParameterizeUiFunction()
            : this(new CmGuiFactory())
        {
        }

        private OnlineParameterizeUiFunction(IGuiFactory guiFactory)
            : base(guiFactory.CreateOnlineParameterUiViewModel(), guiFactory.CreateOnlineParameterUiView)
        {
        }
    }
}
