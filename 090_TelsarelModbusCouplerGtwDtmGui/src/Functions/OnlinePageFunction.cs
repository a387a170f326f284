/*
 * Registers the WPF online page of the Modbus coupler gateway DTM, giving the core online page
 * function this device's data model and a device-specific view.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
using Telsarel.ModbusCouplerGtw.Dtm.Gui.Views;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Called when online page form of Dtm is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.OnlinePage)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl)]
    public class OnlinePageFunction : CoreOnlinePageFunction<OnlinePageFunction>
    {
        /// <summary>
        /// Each read returns a new data model instance.
        /// </summary>
        protected override ICoreParameterData Data
        {
            get
            {
                return new ModbusCouplerGtwData();
            }
        }
        protected override ICoreView GetView()
        {
            // Passes in the view model the base class already holds, so the view and the core
            // online logic share one view model.
            return new ModbusCouplerOnlineParameterizeView(this.ViewModel);
        }
    }
}
