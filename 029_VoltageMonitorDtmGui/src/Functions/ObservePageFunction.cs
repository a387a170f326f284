/*
 * Registers the observe page as a WPF user interface function and supplies its parts: process
 * data, a view model built over that data, and the view that wraps the view model. Data and
 * ViewModel are expression-bodied, so each read creates new instances.
 */
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Deployment;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Ui.Functions;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.Ui.ViewModels;
using VoltageMonitor.Dtm.DataAccess;
using VoltageMonitor.Dtm.Gui.ViewModels;
using VoltageMonitor.Dtm.Gui.Views;

namespace VoltageMonitor.Dtm.Gui.Functions
{
    /// <summary>
    /// Represents the function of a DTM's observe page.
    /// </summary>
    [DtmUserInterfaceFunction((int)DtmObjectIdGeneration.ObservePage)]
    [DtmUserInterfaceFunctionControl(UiControlType.Wpf)]
    public class ObservePageFunction : CoreObservePageFunction<ObservePageFunction>
    {
        /// <inheritdoc />
        protected override ICoreParameterData Data => new VoltageMonitorProcessData();

        /// <inheritdoc />
        protected override CoreViewModel ViewModel => new VoltageMonitorObservePageViewModel(Data);

        /// <inheritdoc />
        protected override ICoreView GetView()
        {
            // Reading ViewModel here builds a new view model over a new VoltageMonitorProcessData,
            // so every call to GetView returns a view with its own view model and data object.
            return new VoltageMonitorObservePageView(ViewModel);
        }
    }
}
