/*
 * Registers a modal WPF Compare page for the Modbus coupler gateway DTM and gives the shared core
 * compare logic this device's data model.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Called when the Compare page is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.DifferencePage)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl, IsModal = true)]
    public class ComparePageFunction : CoreComparePageFunction<ComparePageFunction>
    {
        /// <summary>
        /// Each read builds a new ModbusCouplerGtwData; no instance is cached.
        /// </summary>
        protected override ICoreParameterData Data => new ModbusCouplerGtwData();
    }
}
