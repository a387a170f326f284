/*
 * Registers a non-modal ActiveX online page and hands the generic base class the parameter data it
 * reads and writes.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    [DtmUserInterfaceFunction(FunctionType.OnlinePage)]
    [DtmUserInterfaceFunctionControl(UiControlType.ActiveX)]
    public class OnlinePageFunction : CoreOnlinePageFunction<OnlinePageFunction>
    {
    #region Construction and Destruction

        public OnlinePageFunction()
        {
        }

    #endregion

    #region Protected Methods

        /// <summary>
        /// Returns a newly created Act20mFreqAoData on each read; no instance is stored on this
        /// function object.
        /// </summary>
        protected override ICoreParameterData Data
        {
            get { return new Act20mFreqAoData(); }
        }

    #endregion
    }
}
