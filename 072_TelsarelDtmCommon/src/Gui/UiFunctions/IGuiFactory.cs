using System.Windows;
using System.Windows.Controls;
using Cynorix.Dtm;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// Factory for user interface functionality of the DTM.
    /// </summary>
    public interface IGuiFactory
    {
        /// <summary>
        /// Creates the view model for the UI comprising the offline and online parameter data.
        /// </summary>
        /// <returns>A <see cref="IUiFunctionViewModel"/> instance comprising the offline and online parameter dataset.</returns>
        IUiFunctionViewModel CreateOfflineParameterUiViewModel();

        /// <summary>
        /// Online counterpart of CreateOfflineParameterUiViewModel.
        /// </summary>
        IUiFunctionViewModel CreateOnlineParameterUiViewModel();

        /// <summary>
        /// Views matching the offline and online parameter view models created above.
        /// </summary>
        FrameworkElement CreateOfflineParameterUiView();

        FrameworkElement CreateOnlineParameterUiView();

        /// <summary>
        /// Createss the view model for the edit modus of the offline parameters
        /// </summary>
        /// <returns>A <see cref="PageViewModelAsync"/> instance for the parameterize offline page.</returns>
        PageViewModelAsync CreateOfflineParameterizePageVm();

        /// <summary>
        /// Online counterpart of CreateOfflineParameterizePageVm.
        /// </summary>
        PageViewModelAsync CreateOnlineParameterizePageVm();

        DataTemplateSelector CreateHelpPaneDataTemplateSelector();

        /// <summary>
        /// May return null, so callers must handle the case where no locking service exists for
        /// this component.
        /// </summary>
        ILockingServiceProxy? CreateLockingService(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent);

        /// <summary>
        /// Creates the identification area view model.
        /// </summary>
        /// <returns>A <see cref="IdentificationAreaVm"/> instance.</returns>

        IdentificationAreaVm CreateIdentificationAreaVm(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent, DataSource deviceTypeInfo);
    }
}
