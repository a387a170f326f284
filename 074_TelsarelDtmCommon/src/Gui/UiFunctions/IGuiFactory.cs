/*
 * Creates the parameterization user interface in offline and online variants: a view model, a view
 * and a page view model for each mode. Also supplies the help pane template selector and the page
 * view types.
 */
namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using ParameterizeUi;

    public interface IGuiFactory
    {
        #region Properties

        Type OfflineParameterizePageViewType { get; }

        Type OnlineParameterizePageViewType { get; }
        #endregion Properties

        #region Methods

        IUiFunctionViewModel CreateOfflineParameterUiViewModel();

        IUiFunctionViewModel CreateOnlineParameterUiViewModel();

        FrameworkElement CreateOfflineParameterUiView();

        FrameworkElement CreateOnlineParameterUiView();

        ParameterizationPageVm CreateOfflineParameterizePageVm();

        ParameterizationPageVm CreateOnlineParameterizePageVm();

        DataTemplateSelector CreateHelpPaneDataTemplateSelector();

        #endregion Methods
    }
}
