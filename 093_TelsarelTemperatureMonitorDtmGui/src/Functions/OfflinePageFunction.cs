using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Functions;
using Telsarel.TemperatureMonitor.Dtm.DataAccess;

namespace Telsarel.TemperatureMonitor.Dtm.Gui.Functions
{
    /// <summary>
    /// Represents the function of a DTM's offline page.
    /// </summary>
    [DtmUserInterfaceFunction(Constant.OfflinePageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class OfflinePageFunction : CoreOfflinePageFunction<OfflinePageFunction>
    {
        /// <inheritdoc />
        protected override ICoreParameterData Data => new TemperatureMonitorData();
    }
}
