using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using System.Windows.Controls;
using Telsarel.Core.Shared.Interfaces;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.Views;

namespace Telsarel.ModbusCom.Dtm.Ui
{
    /// <summary>
    /// Registered as user interface function 4; only the container size differs from the base page
    /// function.
    /// </summary>
    [DtmUserInterfaceFunction(4)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Modal, IsModal = true)]
    public class SetDeviceAddressPageFunction : CoreSetDeviceAddressPageFunction<SetDeviceAddressPageFunction>
    {
        protected override UserControl GetContainerView(ICoreView contentView)
        {
            // The container modal view is given the numbers 450 and 150, read here as width and
            // height.
            return new ContainerModalView(contentView, this, 450, 150);
        }
    }
}
