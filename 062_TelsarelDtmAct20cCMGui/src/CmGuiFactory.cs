/*
 * Builds the parameterization views and view models in offline and online variants, plus the
 * identification area and the help pane template selector. Each offline/online pair differs only
 * in the DataSource and the container view used. Each page view model gets a fresh parameter model
 * and two template selectors: one for editable items using CmDataTemplateMapping and one for
 * read-only items using CmReadOnlyDataTemplateMapping. It also gets a
 * CmScreenModelToViewModelMapping. Requesting a locking service always fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20cCM.Gui.Views;
using Telsarel.Dtm.Act20cCM.Shared.Definitions;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.Controls;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.OfflineParameterUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.OnlineParameterUi;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using DataTemplateSelector = System.Windows.Controls.DataTemplateSelector;

namespace Telsarel.Dtm.Act20cCM.Gui
{
    internal class CmGuiFactory : IGuiFactory
    {
        public Type OfflineParameterizePageViewType => typeof(ParameterizePageView);

        public Type OnlineParameterizePageViewType => typeof(ParameterizePageView);

        public IUiFunctionViewModel CreateOfflineParameterUiViewModel()
        {
            // The factory passes itself to the function view model along with the data source.
            return new ParameterizeFunctionViewModel(this, DataSource.Offline);
        }

        public IUiFunctionViewModel CreateOnlineParameterUiViewModel()
        {
            return new ParameterizeFunctionViewModel(this, DataSource.Online);
        }

        public FrameworkElement CreateOfflineParameterUiView()
        {
            // Each call creates a new ParameterizePageView and wraps it in the offline container
            // view.
            FrameworkElement parameterizeView = new ParameterizePageView();
            FrameworkElement offlineParameterView = new OfflineParameterView(parameterizeView);

            return offlineParameterView;
        }

        public FrameworkElement CreateOnlineParameterUiView()
        {
            // Each call creates a new ParameterizePageView and wraps it in the online container
            // view.
            FrameworkElement parameterizeView = new ParameterizePageView();
            FrameworkElement onlineParameterView = new OnlineParameterView(parameterizeView);

            return onlineParameterView;
        }

        public ParameterizationPageVm CreateOfflineParameterizePageVm()
        {
            var screenModel = ParameterModel.CreateParameters();

            // Both selectors send the alarm relay mapping group to a check box template. The first
            // selector uses the editable template and the last uses the read-only one.
            return new CmOfflineParameterizePageVm(
                screenModel, 
                ScreenDefinitions.OfflineParameterizeScreen, 
                DataSource.Offline, 
                new TemplateSelector(new CmDataTemplateMapping()), 
                new CmScreenModelToViewModelMapping(),
                new TemplateSelector(new CmReadOnlyDataTemplateMapping()));
        }

        public ParameterizationPageVm CreateOnlineParameterizePageVm()
        {
            var screenModel = ParameterModel.CreateParameters();

            return new CmOnlineParameterizePageVm(
                screenModel,
                ScreenDefinitions.OnlineParameterizeScreen,
                DataSource.Online,
                new TemplateSelector(new CmDataTemplateMapping()),
                new CmScreenModelToViewModelMapping(),
                new TemplateSelector(new CmReadOnlyDataTemplateMapping()));
        }


        public DataTemplateSelector CreateHelpPaneDataTemplateSelector()
        {
            return new TemplateSelector(new HelpPaneDataTemplateMapping());
        }

        public ILockingServiceProxy CreateLockingService(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent)
        {
            // Always throws NotSupportedException, so no locking service can be obtained from this
            // factory.
            throw new System.NotSupportedException();
        }

        public IdentificationAreaVm CreateIdentificationAreaVm(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent, DataSource deviceTypeInfo)
        {
            // Delegates to the static CreateIdentificationAreaViewModel, passing the DataSource
            // argument through.
            return CreateIdentificationAreaViewModel(userInterfaceFunctionComponent, deviceTypeInfo);
        }

        public static IdentificationAreaVm CreateIdentificationAreaViewModel(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent, DataSource dataSource)
        {
            var deviceTypeInfo = userInterfaceFunctionComponent.GetDtmTypeInfo();
            // The first line shows the product name and the second line shows a description chosen
            // by device type id. The CML10 type id selects the deviceCml.png image, and every
            // other id selects device.png.
            var idAreaViewModel = new IdentificationAreaVm
            {
                PrimaryAreaFirstLine = deviceTypeInfo.ProductName,
                PrimaryAreaSecondLine = DetermineDeviceDescription(deviceTypeInfo.DeviceTypeId),
                DeviceImagePath = deviceTypeInfo.DeviceTypeId == Constants.Cml10DeviceTypeId ? "pack://application:,,,/Telsarel.Dtm.Act20cCM.Gui;component/Images/deviceCml.png" : "pack://application:,,,/Telsarel.Dtm.Act20cCM.Gui;component/Images/device.png"
            };

            return idAreaViewModel; 
        }

        /// <summary>
        /// Maps the three known device type ids to description resources. Any other id yields an
        /// empty string, which leaves the second identification line blank.
        /// </summary>
        private static string DetermineDeviceDescription(System.Guid id)
        {
            if(id == Constants.Cmt10DeviceTypeId)
            {
                return TextResources.DeviceDescription_10A;
            }

            if (id == Constants.Cml10DeviceTypeId)
            {
                return TextResources.DeviceDescription_Cml10A;
            }

            if (id == Constants.Cmt60DeviceTypeId)
            {
                return TextResources.DeviceDescription_60A;
            }

            return string.Empty;
        }
    }
}
