/*
 * Shows a WPF monitor page for this module under the device-monitor id. It does not supply a Data
 * property; it overrides GetView and connects the core station data monitor view and view model to
 * HartMasterGtwData itself.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Functions;
using Telsarel.HartMasterGtw.Dtm.DataAccess;

namespace Telsarel.HartMasterGtw.Dtm.Gui.Functions
{
    [DtmUserInterfaceFunction(HartMasterGtwConstant.HartDeviceMonitorPageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class HartMasterDeviceDataMonitorFunction : CoreUserInterfaceFunction<HartMasterDeviceDataMonitorFunction>
    {
        public HartMasterDeviceDataMonitorFunction() : base()
        {
        }

        /// <summary>
        /// The station monitor page over new data of the module.
        /// </summary>
        protected override Telsarel.Core.Ui.Interfaces.ICoreView GetView()
        {
            // The chain is built inside out: a new HartMasterGtwData feeds a new view model, which
            // feeds a new view, so each call returns a separate stack.
            return new Telsarel.Core.Ui.Views.StationDataMonitorPageView(new Telsarel.Core.Ui.ViewModels.StationDataMonitorPageViewModel(new HartMasterGtwData()));
        }
    }
}
