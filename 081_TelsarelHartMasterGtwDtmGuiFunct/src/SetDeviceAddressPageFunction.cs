/*
 * Plugs this module's HartMasterGtwData into the core set-device-address page, registered under
 * its id as a WPF function with the modal flag set.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Functions;
using Telsarel.HartMasterGtw.Dtm.DataAccess;

namespace Telsarel.HartMasterGtw.Dtm.Gui.Functions
{
    [DtmUserInterfaceFunction(Constant.SetDeviceAddressPageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf, IsModal = true)]
    public class SetDeviceAddressPageFunction : CoreSetDeviceAddressPageFunction<SetDeviceAddressPageFunction>
    {
        public SetDeviceAddressPageFunction() : base()
        {
        }

        /// <summary>
        /// The getter is expression-bodied, so a new HartMasterGtwData is created on every access
        /// instead of being held in a field.
        /// </summary>
        protected override ICoreParameterData Data => new HartMasterGtwData();
    }
}
