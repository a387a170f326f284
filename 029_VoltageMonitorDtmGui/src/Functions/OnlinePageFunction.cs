using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;
using VoltageMonitor.Dtm.DataAccess;

namespace VoltageMonitor.Dtm.Gui.Functions
{
    /// <summary>
    /// Represents the function of a DTM's online page.
    /// </summary>
    [DtmUserInterfaceFunction((int)DtmObjectIdGeneration.OnlinePage)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class OnlinePageFunction : CoreOnlinePageFunction<OnlinePageFunction>
    {
        /// <inheritdoc />
        protected override ICoreParameterData Data => new VoltageMonitorData();
    }
}
