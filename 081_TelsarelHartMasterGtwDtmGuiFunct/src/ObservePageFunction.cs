/*
 * Plugs this module's HartMasterGtwData into the core observe page, registered as a WPF function
 * under the observe id.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Functions;
using Telsarel.HartMasterGtw.Dtm.DataAccess;

namespace Telsarel.HartMasterGtw.Dtm.Gui.Functions
{
    [DtmUserInterfaceFunction(Constant.ObservePageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class ObservePageFunction : CoreObservePageFunction<ObservePageFunction>
    {
        public ObservePageFunction() : base()
        {
        }

        /// <summary>
        /// Each read of this property constructs a separate HartMasterGtwData, so callers never
        /// receive a shared instance.
        /// </summary>
        protected override ICoreParameterData Data => new HartMasterGtwData();
    }
}
