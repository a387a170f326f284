using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.ModbusCouplerGtw.Dtm.DataAccess;

namespace Telsarel.ModbusCouplerGtw.Dtm.Gui.Functions
{
    /// <summary>
    /// Called when diagnosis page form of Dtm is opened
    /// </summary>
    [DtmUserInterfaceFunction((int)FunctionCode.DiagnosisPage)]
    [DtmUserInterfaceFunctionControl((UiControlType)DtmGuiType.WpfControl)]
    public class DiagnosisPageFunction : CoreDiagnosisPageFunction<DiagnosisPageFunction>
    {
        /// <summary>
        /// Returns Data model of the Dtm.
        /// </summary>
        protected override ICoreParameterData Data
        {
            // Each read builds a new ModbusCouplerGtwData, so the diagnosis page and any other
            // caller never share one instance.
            get { return new ModbusCouplerGtwData(); }
        }
    }
}
