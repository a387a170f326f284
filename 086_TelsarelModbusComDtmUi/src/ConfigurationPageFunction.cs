/*
 * Registers the modal configuration page as an offline page function. It supplies only the data
 * object and a ConfigurationPageViewModel that reads from DTM memory.
 */
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.ModbusCom.Dtm.Ui.ViewModel;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui.ViewModels;
using Telsarel.Core.Shared;

namespace Telsarel.ModbusCom.Dtm.Ui
{
    [DtmUserInterfaceFunction(Constant.ConfigurationPageFunctionId)]
    [DtmUserInterfaceFunctionControl(UiControlType.Modal)]
    public class ConfigurationPageFunction : CoreOfflinePageFunction<ConfigurationPageFunction>
    {
        protected override ICoreParameterData Data => new DataAccess.ModbusComDtmData();
        /// <summary>
        /// Each read of this property creates a new view model over a new data object.
        /// </summary>
        protected override CoreViewModel ViewModel => new ConfigurationPageViewModel(Data, DataSource.DtmMemory);
    }
}
