/*
 * Builds the online operation screen the same way as the offline one, but with the online
 * parameter view model, the online screen definition, the online data source, the online view and
 * the online mapping.
 */
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using System.Windows;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.TorteVo.Gui.Parameterisation;
using Telsarel.Dtm.TorteVo.Shared;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.TorteVo.Gui.Controls.ViewModels;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.TorteVo.Gui
{
    /// <summary>
    /// These attributes tie the class to MenuItemIds.OnlineOperation and mark its control as WPF.
    /// </summary>
    [DtmUserInterfaceFunction((int)MenuItemIds.OnlineOperation)]
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.Wpf)]
    public class OnlineOperationUiFunction : ParameterizeUiFunctionBase
    {
        /// <summary>
        /// Both arguments are lambdas that are not invoked here, so the page view model, its
        /// parameters and the view are built only when something calls them.
        /// </summary>
        public OnlineOperationUiFunction()
            : base(
                new OnlineParameterUiViewModel(
                    () => new TorteVoParameterisationPageVm(
                        ParameterModel.CreateParameters(),
                        ScreenDefinitions.OnlineOperationScreen,
                        DataSource.Online,
                        new ParameterisationPageTemplateSelector(),
                        new OnlinePageScreenModelToViewModelMapping(),
                        new ParameterisationPageReadOnlyTemplateSelector()),
                    new HelpPaneTemplateSelector()),
               () => new OnlineParameterView())
        {
        }
    }
}
