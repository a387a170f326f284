/*
 * Registers a modal reset-to-factory function. GetView builds a ResetFactoryPageView bound to a
 * ResetFactoryModalViewModel, and that view model is created over a new ModbusComDtmData object.
 */
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Views;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui;
using Telsarel.ModbusCom.Dtm.Ui.ViewModel;
using Telsarel.ModbusCom.Dtm.Ui.Views;
using Telsarel.Core.Shared;

namespace Telsarel.ModbusCom.Dtm.Ui
{
    [DtmUserInterfaceFunction(Constant.ResetFactoryFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Modal, IsModal = true)]
    public class ResetFactoryPageFunction : CoreUserInterfaceFunction<ResetFactoryPageFunction>
    {
        /// <summary>
        /// The view receives a new view model, and through Data a new data object, each time
        /// GetView runs.
        /// </summary>
        protected override ICoreView GetView() => new ResetFactoryPageView(ViewModel);
        protected CoreViewModel ViewModel => new ResetFactoryModalViewModel(Data);
        protected ICoreParameterData Data => new DataAccess.ModbusComDtmData();
    }
}
