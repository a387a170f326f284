/*
 * Registers a modal WPF device-address page for the Modbus coupler gateway DTM, giving it this
 * device's data model and shrinking the base container to a fixed size.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using System.Windows.Controls;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.Views;
using Telsarel.Core.Ui.Properties;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Called when set device address form is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.DeviceAddressSetting)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl, IsModal = true)]
    public class SetDeviceAddressPageFunction : CoreSetDeviceAddressPageFunction<SetDeviceAddressPageFunction>
    {
        protected override UserControl GetContainerView(ICoreView contentView)
        {
            // The base builds the container around the content view; only its size is changed
            // here.
            var container = base.GetContainerView(contentView);
            // WPF sizes are in device-independent units, so the dialog is 450 by 150 of them.
            container.Width = 450;
            container.Height = 150;
            return container;
        }

        /// <summary>
        /// A new data model is created on every read.
        /// </summary>
        protected override ICoreParameterData Data => new ModbusCouplerGtwData();
    }
}
