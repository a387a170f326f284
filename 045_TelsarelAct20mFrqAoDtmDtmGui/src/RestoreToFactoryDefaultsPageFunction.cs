/*
 * Registers a modal ActiveX page for restoring factory defaults and builds its view by hand,
 * passing a new data object into a new view model and that view model into a new view.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Act20mFrqAoDtm.Dtm.Gui.Views;
using Telsarel.Act20mFrqAoDtm.Dtm.Gui.ViewModels;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    [DtmUserInterfaceFunction(FunctionType.RestoreToFactoryDefaultsPage)]
    [DtmUserInterfaceFunctionControl(UiControlType.ActiveX, IsModal = true)]
    public class RestoreToFactoryDefaultsPageFunction : CoreUserInterfaceFunction<RestoreToFactoryDefaultsPageFunction>
    {
        /// <summary>
        /// Each call builds the whole chain anew, so no view, view model or data object is shared
        /// between calls.
        /// </summary>
        protected override Core.Ui.Interfaces.ICoreView GetView()
        {
            return new RestoreFactoryDefaultsPageView(new RestoreFactoryDefaultsPageViewModel(new Act20mFreqAoData()));
        }
    }
}
