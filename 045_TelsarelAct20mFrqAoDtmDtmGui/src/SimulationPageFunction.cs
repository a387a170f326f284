/*
 * Registers a non-modal ActiveX simulation page. GetView wraps a view model that is built around a
 * new parameter data object, and a subclass can override ViewModel to substitute another one.
 */
using Fdt.Deployment;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Act20mFrqAoDtm.Dtm.Gui.Views;
using Telsarel.Act20mFrqAoDtm.Dtm.Gui.ViewModels;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;

namespace Telsarel.Act20mFrqAoDtm.Dtm.Gui
{
    /// <summary>
    /// The function type is the enum value directly after RestoreToFactoryDefaultsPage, computed by
    /// adding one to it.
    /// </summary>
    [DtmUserInterfaceFunction(FunctionType.RestoreToFactoryDefaultsPage + 1)]
    [DtmUserInterfaceFunctionControl(UiControlType.ActiveX)]
    public class SimulationPageFunction : CoreUserInterfaceFunction<SimulationPageFunction>
    {
        protected override Core.Ui.Interfaces.ICoreView GetView()
        {
            return new SimulationPageView(ViewModel);
        }
        protected virtual Core.Ui.ViewModels.CoreViewModel ViewModel
        {
            get
            {
                return new SimulationPageViewModel(Data);
            }
        }
        /// <summary>
        /// Unlike ViewModel this is not virtual, and each read returns a new data object.
        /// </summary>
        protected ICoreParameterData Data
        {
            get { return new Act20mFreqAoData(); }
        }
    }
}
