/*
 * Registers a modal WPF module-parameterize function that builds its own view: a
 * ModuleParameterizePageView wrapping a ModuleParameterizeModalViewModel, which is given a fresh
 * ModbusCouplerGtwData.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;
using Telsarel.Core.Ui.Views;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Called when the Modbus coupler gateway module parameterize function is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.ModuleParameterize)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl, IsModal = true)]
    public class ModuleParameterizeFunction : CoreUserInterfaceFunction<ModuleParameterizeFunction>
    {
        protected override Telsarel.Core.Ui.Interfaces.ICoreView GetView()
        {
            // The view model is built first and handed to the view, which only stores it; each
            // call creates new view, view model and data objects.
            return new Views.ModuleParameterizePageView(new ViewModel.ModuleParameterizeModalViewModel(new ModbusCouplerGtwData()));
        }
    }
}
