using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui
{
    /// <summary>
    /// Called when offline page form of Dtm is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.OfflinePage)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl)]
    public class OfflinePageFunction : CoreOfflinePageFunction<OfflinePageFunction>
    {
        /// <summary>
        /// Returns Data model of the Dtm.
        /// </summary>
        protected override ICoreParameterData Data
        {
            // Each read builds a new ModbusCouplerGtwData, so callers never share one instance and
            // changes made to one are not seen through the next read.
            get { return new ModbusCouplerGtwData(); }
        }
    }
}
