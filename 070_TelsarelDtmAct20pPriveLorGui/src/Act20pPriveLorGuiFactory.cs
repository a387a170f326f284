/*
 * Builds the GUI pieces a DTM host asks for through IGuiFactory for this device: view types, view
 * models and views for offline and online parameterization, the help pane template selector and
 * the parameter list. The offline and online variants are built the same way. They differ only in
 * the screen definition and in the DataSource they pass, FromDataSet or FromDevice.
 * CreateParameters feeds both page view models, so each page gets the model's parameters plus the
 * three defined here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Act20pPriveLor.Gui.Parameterization;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Gui;
using Telsarel.Dtm.Common.Gui.UiFunctions;
using Telsarel.Dtm.Common.Gui.UiFunctions.ParameterizeUi;

namespace Telsarel.Dtm.Act20pPriveLor.Gui
{
    public class Act20pPriveLorGuiFactory : IGuiFactory
    {
        /// <summary>
        /// Runs in the constructor, so the setup is done before the host can call any Create method
        /// on this factory.
        /// </summary>
        public Act20pPriveLorGuiFactory()
        {
            Definitions.EnableUriSupportAndLoadRequiredAssemblies();
        }

        /// <summary>
        /// Offline and online pages share one view type; what differs is the view model returned by
        /// the matching Create…PageVm method.
        /// </summary>
        public Type OfflineParameterizePageViewType => typeof(ParameterizationPageView);

        public Type OnlineParameterizePageViewType => typeof(ParameterizationPageView);

        public IUiFunctionViewModel CreateOfflineParameterUiViewModel()
        {
            // DataSource.FromDataSet lets the offline screen work without a device connection.
            return new ParameterizeFunctionViewModel(this, DataSource.FromDataSet);
        }

        public IUiFunctionViewModel CreateOnlineParameterUiViewModel()
        {
            // Same view model as offline, but its values are read from the connected device.
            return new ParameterizeFunctionViewModel(this, DataSource.FromDevice);
        }

        public FrameworkElement CreateOfflineParameterUiView()
        {
            return new ParameterizationView();
        }

        public FrameworkElement CreateOnlineParameterUiView()
        {
            return new ParameterizationView();
        }
        
        /// <summary>
        /// The first selector, built from the data template mapping, and the last, built from the
        /// read-only mapping, are separate instances, so the page model has distinct template
        /// choices for editable and read-only display. A fresh parameter list is built on every
        /// call.
        /// </summary>
        public ParameterizationPageVm CreateOfflineParameterizePageVm()
        {

            return new Act20pPriveLorOfflineParameterizationPageVm(
                CreateParameters(),
                ScreenDefinitions.OfflineParameterizeScreen,
                DataSource.FromDataSet, 
                new ParameterisationPageTemplateSelector(
                    new ParameterisationPageDataTemplateMapping()),
                new Act20pPriveLorScreenModelToViewModelMapping(),
                new ParameterisationPageTemplateSelector(
                    new ParameterisationPageReadOnlyDataTemplateMapping()));
        }

        public ParameterizationPageVm CreateOnlineParameterizePageVm()
        {
            // Mirrors the offline page model with the online screen and DataSource.FromDevice, so
            // changes to one argument list usually belong in both.
            return new Act20pPriveLorOnlineParameterizationPageVm(
                CreateParameters(),
                ScreenDefinitions.OnlineParameterizeScreen,
                DataSource.FromDevice,
                new ParameterisationPageTemplateSelector(
                    new ParameterisationPageDataTemplateMapping()),
                new Act20pPriveLorScreenModelToViewModelMapping(),
                new ParameterisationPageTemplateSelector(
                    new ParameterisationPageReadOnlyDataTemplateMapping()));
        }

        public DataTemplateSelector CreateHelpPaneDataTemplateSelector()
        {
            // Help pane templates come from their own mapping, separate from the page template
            // mappings.
            return new TemplateSelector(new HelpPaneDataTemplateMapping());
        }

        public IEnumerable<ParameterDefinition> CreateParameters()
        {

            // ToList copies the model's parameters into a new list, so the entries below can be
            // appended to it.
            var parameterDefinitions = ParameterModel.CreateParameters().ToList();
            // Appended after the model's parameters, so these three come last. The order number is
            // display only: not editable, readable or writable, with its default formatted from
            // two fixed numbers. Both transfer function arrays default to 101 copies of 61166,
            // which CollectionControlViewModel shows as empty cells, so a new configuration opens
            // with 101 blank entries per array.
            parameterDefinitions.AddRange(
                new ParameterDefinition[]
                {
                    // 0 -  Order number
                    new ValueParameterDefinition<string>
                    {
                        Id = "OrderNumber",
                        Label = InstructionAndOtherMessages.OrderNumber_Label,
                        Description = InstructionAndOtherMessages.OrderNumber_Description,
                        Unit = "",
                        Editable = false,
                        Readable = false,
                        Writable = false,
                        IsAvailableOffline = true,
                        IsDynamic = false,
                        DefaultValue = String.Format(InstructionAndOtherMessages.DeviceOrderNumber_Value,
                            "1453210000",
                            "2456850000")
                    },

                    // 1 - TransferFunctionUserDefinedInArray
                    new ValueParameterDefinition<float[]>
                    {
                        Id = "UserDefinedTransferFunctionInputArray",
                        Label = InstructionAndOtherMessages.TransferFunctionUserDefinedInLabel,
                        Description = InstructionAndOtherMessages.TransferFunctionUserDefinedInDescription,
                        Unit = "",
                        Editable = true,
                        Readable = true,
                        Writable = true,
                        IsAvailableOffline = true,
                        IsDynamic = false,
                        DefaultValue = Enumerable.Repeat((float)61166, 101).ToArray()
                    },

                     // 2 - TransferFunctionUserDefinedOutArray
                    new ValueParameterDefinition<float[]>
                    {
                        Id = "UserDefinedTransferFunctionOutputArray",
                        Label = InstructionAndOtherMessages.TransferFunctionUserDefinedOutLabel,
                        Description = InstructionAndOtherMessages.TransferFunctionUserDefinedOutDescription,
                        Unit = "",
                        Editable = true,
                        Readable = true,
                        Writable = true,
                        IsAvailableOffline = true,
                        IsDynamic = false,
                        DefaultValue = Enumerable.Repeat((float)61166, 101).ToArray()
                    }
                });
            // Callers see the model parameters followed by the three added here.
            return parameterDefinitions;
        }
    }
}
