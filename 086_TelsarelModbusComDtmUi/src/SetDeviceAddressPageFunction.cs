/*
 * Registers a modal set-device-address function. It reuses the base implementation and supplies
 * the Modbus data object and a fixed container size.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using System.Windows.Controls;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.Views;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.ModbusCom.Dtm.Ui
{
    [DtmUserInterfaceFunction(Constant.SetDeviceAddressPageFunctionId)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Modal, IsModal = true)]
    public class SetDeviceAddressPageFunction : CoreSetDeviceAddressPageFunction<SetDeviceAddressPageFunction>
    {
        /// <summary>
        /// The base class builds the container first. The size is then overwritten, so any size the
        /// base set is replaced by 450 × 150 WPF device-independent units.
        /// </summary>
        protected override UserControl GetContainerView(ICoreView contentView)
        {
            var container = base.GetContainerView(contentView);
            container.Width = 450;
            container.Height = 150;
            return container;
        }

        protected override ICoreParameterData Data => new DataAccess.ModbusComDtmData();
    }
}
