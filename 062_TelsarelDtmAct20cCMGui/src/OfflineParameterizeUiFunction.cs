using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    /// <summary>
    /// The CM's offline parameterize function (id 8, the id the business logic serves it under), built by
    /// CmGuiFactory.
    /// </summary>
    [DtmUserInterfaceFunction(8)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.UserControl)]
    public class OfflineParameterizeUiFunction : ParameterizeUiFunctionBase
    {
        public OfflineParameterizeUiFunction()
            : this(new CmGuiFactory())
        {
        }

        private OfflineParameterizeUiFunction(IGuiFactory guiFactory)
            : base(guiFactory.CreateOfflineParameterUiViewModel(), guiFactory.CreateOfflineParameterUiView)
        {
        }
    }
}
