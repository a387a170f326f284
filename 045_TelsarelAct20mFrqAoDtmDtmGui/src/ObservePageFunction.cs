/*
 * Registers a non-modal ActiveX observe page and supplies the generic base class with the
 * parameter data it displays.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    [DtmUserInterfaceFunction(FunctionType.ObservePage)]
    [DtmUserInterfaceFunctionControl(UiControlType.ActiveX)]
    public class ObservePageFunction : CoreObservePageFunction<ObservePageFunction>
    {
        #region Construction and Destruction

        public ObservePageFunction()
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// A fresh Act20mFreqAoData is built on every read; nothing is cached, so state held in one
        /// returned object is not seen through a later read.
        /// </summary>
        protected override ICoreParameterData Data
        {
            get { return new Act20mFreqAoData(); }
        }

        #endregion
    }
}
