/*
 * Registers a modal user-interface function that shows a child-list table. GetView pairs a
 * ChildListTableView with a ChildListTablePageViewModel, which reads from DTM memory over a new
 * ModbusComDtmData instance.
 */
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.Ui;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui;
using Telsarel.ModbusCom.Dtm.Ui.ViewModel;
using Telsarel.Core.Ui.Views;
using Telsarel.Core.Shared;

namespace Telsarel.ModbusCom.Dtm.Ui
{
	[DtmUserInterfaceFunction(Constant.AddressTablePageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Modal, IsModal = true)]
    public class AddressTablePageFunction : CoreUserInterfaceFunction<AddressTablePageFunction>
    {
        protected override ICoreView GetView() => new ChildListTableView(ViewModel);
        /// <summary>
        /// Because this is an expression-bodied property, each read builds a new view model and,
        /// through Data, a new data object. Nothing is cached between calls.
        /// </summary>
        protected CoreViewModel ViewModel => new ChildListTablePageViewModel(Data, DataSource.DtmMemory);
        protected ICoreParameterData Data => new DataAccess.ModbusComDtmData();
    }
}
