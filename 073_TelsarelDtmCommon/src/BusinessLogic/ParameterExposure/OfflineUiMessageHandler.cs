/*
 * Extends the offline parameterization handler in three places. On initialization it returns
 * identification data that includes the device name and publishes that name as the active device.
 * On apply it marks the instance data as modified. On unregister it may offer to write the changed
 * dataset to a connected device before the base cleanup runs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Fdt.UserInfo;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Constants;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.Services.ActiveDevice;
using Telsarel.Dtm.Common.Services.IdentificationData;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class OfflineUiMessageHandler : OfflineUiMessageHandlerBase
    {
        private readonly IIdentificationDataService _identificationDataService;

        private readonly DeviceModelBase _deviceModel;
        public OfflineUiMessageHandler(DeviceModelBase deviceModel, IIdentificationDataService identificationDataService)
            : base(deviceModel)
        {
            _identificationDataService = identificationDataService;
            _deviceModel = deviceModel;
        }

        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // The base response is cast to InitializeDtmUiResponse to get the device name, so the
            // cast throws if the base returns any other response type.
            var initializeResponse = base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);

            // Identification data is read from the working copy that belongs to the request's
            // invoke id.
            var identificationData = _identificationDataService.GetIdentificationData(GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);
            identificationData.DeviceName = ((InitializeDtmUiResponse)initializeResponse).DeviceName;
            _identificationDataService.SetActiveDeviceName(identificationData.DeviceName);

            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData };
        }

        protected override DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            // The instance data is marked Modified after the base call regardless of its result or
            // the Apply flag, which sets one of the conditions for the write prompt in Unregister.
            var result = base.HandleApplyChangesRequest(applyChangesRequest);
            ((InstanceData)_deviceModel.InstanceData).SetInstanceDataState(ModificationInDtm.Modified);
            return result;
        }

        public override void Unregister()
        {
            try
            {
                // The prompt appears only for a non-guest user, with the DTM online and the
                // instance data marked modified; Yes writes the dataset to the device and blocks
                // until the write finishes.
                if (DeviceModel.DtmComponent.RuntimeInformation.UserInfo.Level != UserLevel.Guest
                    && DeviceModel.CommunicationProvider.IsDtmOnline() && DeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.Modified)
                {
                    MessageBoxResult result = DeviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox(StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Message, StyleGuideTextResources.ParameterizeMessageBox_DataSetChanged_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        var writeAsyncResult = DeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, null, null);
                        DeviceModel.OnlineOperations.EndWriteDataToDevice(writeAsyncResult);
                    }
                }

                base.Unregister();
            }
            catch (Exception)
            {
                // Exceptions from the prompt or the write are swallowed, but the base cleanup
                // still runs.
                base.Unregister();
            }
        }
    }
}
