/*
 * Offline parameterization window built on the shared parameterize base, with its view model and
 * view taken from a GUI factory.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    [DtmUserInterfaceFunction(8)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.UserControl)]
    public class OfflineParameterizeUiFunction : ParameterizeUiFunctionBase
    {
        public OfflineParameterizeUiFunction()
            : this(new GwtGuiFactory())
        {
        }

        /// <summary>
        /// The view model is created here, and the view factory is passed as a method group for the
        /// base to call later.
        /// </summary>
        public OfflineParameterizeUiFunction(IGuiFactory guiFactory)
            : base(guiFactory.CreateOfflineParameterUiViewModel(), guiFactory.CreateOfflineParameterUiView)
        {
        }
    }
}
