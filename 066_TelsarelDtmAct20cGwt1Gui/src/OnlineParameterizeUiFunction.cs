using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    /// <summary>
    /// Built like the offline function but with the online view model and view. The factory
    /// constructor is private, so GwtGuiFactory is always used.
    /// </summary>
    [DtmUserInterfaceFunction(10)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.UserControl)]
    public class OnlineParameterizeUiFunction : ParameterizeUiFunctionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineParameterizeUiFunction" /> class.
        /// </summary>
        public OnlineParameterizeUiFunction()
            : this(new GwtGuiFactory())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineParameterizeUiFunction" /> class.
        /// </summary>
        /// <param name="guiFactory">The gui factory.</param>
        private OnlineParameterizeUiFunction(IGuiFactory guiFactory) : base(guiFactory.CreateOnlineParameterUiViewModel(), guiFactory.CreateOnlineParameterUiView)
        {
        }
    }
}
