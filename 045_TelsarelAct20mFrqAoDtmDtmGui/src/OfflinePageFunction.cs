/*
 * Registers a non-modal ActiveX offline page and supplies the generic base class with its
 * parameter data.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
	[DtmUserInterfaceFunction(FunctionType.OfflinePage)]
	[DtmUserInterfaceFunctionControl(UiControlType.ActiveX)]
	public class OfflinePageFunction : CoreOfflinePageFunction<OfflinePageFunction>
	{
	#region Construction and Destruction

		public OfflinePageFunction()
		{
		}

	#endregion

    #region Protected Methods

        /// <summary>
        /// Every read constructs a new Act20mFreqAoData, so callers must keep the returned object
        /// if they need the same instance again.
        /// </summary>
        protected override ICoreParameterData Data
        {
            get { return new Act20mFreqAoData(); }
        }

	#endregion
	}
}
