/*
 * Registers a non-modal ActiveX diagnosis page and gives the generic base class the parameter data
 * object it works on.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    [DtmUserInterfaceFunction(FunctionType.DiagnosisPage)]
    [DtmUserInterfaceFunctionControl(UiControlType.ActiveX)]
    public class DiagnosisPageFunction : CoreDiagnosisPageFunction<DiagnosisPageFunction>
    {
        #region Construction and Destruction

		public DiagnosisPageFunction()
		{
        }

	    #endregion
        
        #region Protected Methods

        /// <summary>
        /// Each read creates a new Act20mFreqAoData, so two reads of Data yield two separate
        /// objects rather than one shared instance.
        /// </summary>
        protected override ICoreParameterData Data
        {
            get { return new Act20mFreqAoData(); }
        }

	    #endregion
    }
}
