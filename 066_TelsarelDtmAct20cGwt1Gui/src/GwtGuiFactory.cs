/*
 * Supplies the parameterization UI parts for this device: view models and views for the offline
 * and online parameter windows, page view models, template selectors and the identification area.
 * The offline and online variants differ only in their data source and screen definition; both use
 * the same page view type and route text boxes through CreateTextBoxControlViewModel. Text box
 * view models are chosen by parameter id, and five device-only ids get their own view model type.
 * Asking for a locking service throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions;
using Telsarel.Dtm.Act20cGwt1.Gui.Views;
using Telsarel.Dtm.Act20cGwt1.Shared.Resources;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.OfflineParameterUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.MainOperationUi.Pages;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Act20cGwt1.Gui
{
    /// <summary>
    /// Holds no state, so any number of functions can use one instance; each parameterize UI
    /// function creates its own.
    /// </summary>
    class GwtGuiFactory : IGuiFactory
    {
        /// <summary>
        /// Offline and online pages share one view type.
        /// </summary>
        public Type OfflineParameterizePageViewType => typeof(ParameterizePageView);

        public Type OnlineParameterizePageViewType => typeof(ParameterizePageView);

        /// <summary>
        /// Factory method of <see cref="IUiFunctionViewModel"/> for offline parameterization.
        /// </summary>
        /// <returns>
        /// <see cref="IUiFunctionViewModel"/> for offline parameterization.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This is just a factory. It can't dispose.")]
        public IUiFunctionViewModel CreateOfflineParameterUiViewModel()
        {
            // Passes this factory along with the data source, so the view model can get further
            // parts from it.
            return new ParameterizeFunctionViewModel(this, SydaRio.DtmManager.ParameterExposure.DataSource.Offline);
        }

        /// <summary>
        /// Factory method of <see cref="IUiFunctionViewModel"/> for online parameterization.
        /// </summary>
        /// <returns>
        /// <see cref="IUiFunctionViewModel"/> for online parameterization.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "This is just a factory. It can't dispose.")]
        public IUiFunctionViewModel CreateOnlineParameterUiViewModel()
        {
            return new ParameterizeFunctionViewModel(this, SydaRio.DtmManager.ParameterExposure.DataSource.Online);
        }

        /// <summary>
        /// Factory method for <see cref="OfflineParameterView"/>.
        /// </summary>
        /// <returns>
        /// <see cref="OfflineParameterView"/>  
        /// </returns>
        public FrameworkElement CreateOfflineParameterUiView()
        {
            // Each call builds a new page view inside a new parameter window view.
            return new OfflineParameterView(new ParameterizePageView());
        }

        /// <summary>
        /// Factory method for <see cref="OnlineParameterView"/>.
        /// </summary>
        /// <returns>
        /// <see cref="OnlineParameterView"/>  
        /// </returns>
        public FrameworkElement CreateOnlineParameterUiView()
        {
            return new OnlineParameterView(new ParameterizePageView());
        }

        /// <summary>
        /// Factory method for <see cref="ParameterizationPageVm"/>, related to <see cref="OfflineParameterizeUiFunction"/>.
        /// </summary>
        /// <returns>
        /// <see cref="ParameterizationPageVm"/>.
        /// </returns>
        public ParameterizationPageVm CreateOfflineParameterizePageVm()
        {
            // Each call takes a fresh parameter set from ParameterModel.CreateParameters. The
            // first selector uses the default templates and the last the read-only ones.
            return new ParameterizationPageVm(
                ParameterModel.CreateParameters(),
                GuiModel.OfflineParameterizeScreen,
                SydaRio.DtmManager.ParameterExposure.DataSource.Offline,
                new TemplateSelector(new DefaultDataTemplateMapping()),
                new DefaultScreenModelToViewModelMapping((parameterId, textBoxType) => CreateTextBoxControlViewModel(parameterId, textBoxType)),
                new TemplateSelector(new ReadOnlyDataTemplateMapping()));
        }

        /// <summary>
        /// Factory method for <see cref="ParameterizationPageVm"/> that is related to <see cref="OnlineParameterizeUiFunction"/>.
        /// </summary>
        /// <returns>
        /// <see cref="ParameterizationPageVm"/>.
        /// </returns>
        public ParameterizationPageVm CreateOnlineParameterizePageVm()
        {
            // Built the same way as the offline page view model except for the online screen
            // definition and data source.
            return new ParameterizationPageVm(
                ParameterModel.CreateParameters(),
                GuiModel.OnlineParameterizeScreen,
                SydaRio.DtmManager.ParameterExposure.DataSource.Online,
                new TemplateSelector(new DefaultDataTemplateMapping()),
                new DefaultScreenModelToViewModelMapping((parameterId, textBoxType) => CreateTextBoxControlViewModel(parameterId, textBoxType)),
                new TemplateSelector(new ReadOnlyDataTemplateMapping()));
        }

        /// <inheritdoc />
        public DataTemplateSelector CreateHelpPaneDataTemplateSelector()
        {
            return new TemplateSelector(new HelpPaneDataTemplateMapping());
        }

        /// <inheritdoc/>
        public ILockingServiceProxy CreateLockingService(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent)
        {
            // Always throws, so no caller can get a locking service from this factory.
            throw new NotSupportedException();
        }

        /// <inheritdoc/>
        public IdentificationAreaVm CreateIdentificationAreaVm(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent,
            SydaRio.DtmManager.ParameterExposure.DataSource deviceTypeInfo)
        {
            // Both arguments are ignored, and the result matches the static overload.
            return CreateIdentificationAreaVm();
        }

        /// <summary>
        /// Factory method to create <see cref="IdentificationAreaVm"/> for <see cref="ParameterizeUiFunctionBase"/>.
        /// </summary>
        /// <returns>
        /// <see cref="IdentificationAreaVm"/>
        /// </returns>
        public static IdentificationAreaVm CreateIdentificationAreaVm()
        {
            // The texts come from generated resources and the image from a resource in the GUI
            // assembly; every call returns a new instance.
            return new IdentificationAreaVm
            {
                PrimaryAreaFirstLine = GeneratedResources.DeviceName,
                PrimaryAreaSecondLine = GeneratedResources.DeviceDescription,
                DeviceImagePath = "pack://application:,,,/Telsarel.Dtm.Act20cGwt1.Gui;component/Images/device.png"
            };
        }

        private static ParameterControlViewModel CreateTextBoxControlViewModel(string parameterId, TextBoxType textBoxType)
        {
            // For example, "SerialNumber" gets a DeviceOnlyTextBoxControlViewModel, while
            // "serialnumber" or "DeviceName" gets a plain TextBoxControlViewModel. The UI culture
            // is read as each view model is created, so a later culture change affects only view
            // models created after it.
            if (IsDeviceOnlyParameter(parameterId))
            {
                return new DeviceOnlyTextBoxControlViewModel(parameterId, textBoxType)
                {
                    CurrentCulture = System.Globalization.CultureInfo.CurrentUICulture
                };
            }

            return new TextBoxControlViewModel(parameterId, textBoxType)
            {
                CurrentCulture = System.Globalization.CultureInfo.CurrentUICulture
            };
        }

        private static bool IsDeviceOnlyParameter(string parameterId)
        {
            // Compares exactly and with case sensitivity against five fixed ids; null or any other
            // id returns false.
            return parameterId == "OrderNumber" ||
                   parameterId == "SerialNumber" ||
                   parameterId == "EthernetMACAddress" ||
                   parameterId == "HardwareVersion" ||
                   parameterId == "SoftwareVersion";
        }
    }
}
