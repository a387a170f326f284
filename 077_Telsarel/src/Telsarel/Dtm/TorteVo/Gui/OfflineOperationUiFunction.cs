/*
 * Builds the offline operation screen. The constructor gives the base class an offline parameter
 * view model and a view factory. The page factory creates a TorteVo parameterisation page over new
 * parameters, the offline screen definition and the offline data source. That page uses the
 * editable and read-only template selectors and the mapping below, which swaps in a terminal
 * connections model for one group and passes every other item to the default mapping.
 */
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Gui.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.OfflineParameterUi;
using Telsarel.Dtm.Common.Gui.PresentationModel;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels;
using Telsarel.Dtm.TorteVo.Gui.Parameterisation;
using Telsarel.Dtm.TorteVo.Shared;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;

namespace Telsarel.Dtm.TorteVo.Gui
{
    /// <summary>
    /// These attributes tie this class to MenuItemIds.OfflineOperation and mark its control as
    /// WPF.
    /// </summary>
    [DtmUserInterfaceFunction((int)MenuItemIds.OfflineOperation)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf)]
    public class OfflineOperationUiFunction : ParameterizeUiFunctionBase
    {
        /// <summary>
        /// Both arguments are lambdas that are not invoked here, so the page view model, its
        /// parameter set and the view are only built when something calls them.
        /// </summary>
        public OfflineOperationUiFunction()
            : base(
                new OfflineParameterUiViewModel(
                    () => new TorteVoParameterisationPageVm(
                        ParameterModel.CreateParameters(),
                        ScreenDefinitions.OfflineOperationScreen,
                        DataSource.Offline,
                        new ParameterisationPageTemplateSelector(),
                        new OfflinePageScreenModelToViewModelMapping(),
                        new ParameterisationPageReadOnlyTemplateSelector()),
                    new HelpPaneTemplateSelector()),
               () => new OfflineParameterView())
        {
        }
    }

    /// <summary>
    /// Decides which view model represents each screen item on the offline page.
    /// </summary>
    internal class OfflinePageScreenModelToViewModelMapping : IScreenModelToViewModelMapping
    {
        /// <summary>
        /// Handles every item that is not the terminal connections group.
        /// </summary>
        private readonly IScreenModelToViewModelMapping _defaultMapping = new DefaultScreenModelToViewModelMapping();

        public INotifyPropertyChanged ScreenItemToViewModel(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ScreenItem screenItem,
            Func<string, ControlViewModel> controlDataAccess, DataTemplateSelector templateSelector, IScreenModelToViewModelMapping childMapping, int level)
        {
            // The comparison is ordinal and case-sensitive, so a group id that differs only in
            // case gets the default mapping.
            if (screenItem.GroupId == "TerminalConnectionsGroup")
            {
                // The group becomes a single custom model that reads its controls by id through
                // controlDataAccess.
                return new TerminalConnectionsControlModel(controlDataAccess);
            }
            // All arguments are passed through unchanged.
            return _defaultMapping.ScreenItemToViewModel(userInterfaceFunctionComponent, screenItem, controlDataAccess, templateSelector, childMapping, level);
        }
    }
}
