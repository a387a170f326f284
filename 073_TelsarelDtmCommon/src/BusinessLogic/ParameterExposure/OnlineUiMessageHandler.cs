/*
 * Extends the online parameterization handler. Reads and writes of device parameters go to the
 * injected device communication. Initialization returns identification data with the device name
 * and publishes that name as the active device, and an apply marks the device data as modified. On
 * unregister, a non-guest user with the DTM online and the device data marked modified is asked
 * whether to read the device data back, and the base cleanup runs in every case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Constants;
using Telsarel.Dtm.Common.Resources;
using Telsarel.Dtm.Common.Services.ActiveDevice;
using Telsarel.Dtm.Common.Services.IdentificationData;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class OnlineUiMessageHandler : OnlineUiMessageHandlerBase
    {
        private readonly IDeviceCommunication _deviceCommunication;
        private readonly IIdentificationDataService _identificationDataService;

        public OnlineUiMessageHandler(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, IIdentificationDataService identificationDataService)
            : base(deviceModel)
        {
            _deviceCommunication = deviceCommunication;
            _identificationDataService = identificationDataService;
        }

        public override void Unregister()
        {
            try
            {
                if (DeviceModel.DtmComponent.RuntimeInformation.UserInfo.Level != Fdt.UserInfo.UserLevel.Guest
                    && DeviceModel.CommunicationProvider.IsDtmOnline() && DeviceModel.DeviceData.ModifiedInDevice == ModificationInDevice.Modified)
                {
                    MessageBoxResult result = DeviceModel.DtmComponent.FrameApplication.FrameUi.ShowMessageBox(StyleGuideTextResources.ParameterizeMessageBox_DeviceDataChanged_Message, StyleGuideTextResources.ParameterizeMessageBox_DeviceDataChanged_Caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
                    // On Yes the device data is read back with Begin and End called one after the
                    // other, so unregistering blocks until the read finishes; the progress
                    // callback is empty.
                    if (result == MessageBoxResult.Yes)
                    {
                        var readAsyncResult = DeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, null, null);
                        DeviceModel.OnlineOperations.EndReadDataFromDevice(readAsyncResult);
                    }
                }

                base.Unregister();
            }
            catch (Exception)
            {
                // Exceptions from the prompt or the read are swallowed so that the base cleanup
                // still happens.
                base.Unregister();
            }
        }

        protected override DtmResponseMessage HandleInitializeDtmUiRequest(InitializeDtmUiRequest initializeDtmUiRequest)
        {
            // This follows the same sequence as the offline handler: the base response supplies
            // the device name, so the cast throws if the base returns any other response type.
            var initializeResponse = base.HandleInitializeDtmUiRequest(initializeDtmUiRequest);

            // Identification data comes from the working copy of the request's invoke id.
            var identificationData = _identificationDataService.GetIdentificationData(GetWorkingCopy(initializeDtmUiRequest.InvokeId).ParameterAccess);
            identificationData.DeviceName = ((InitializeDtmUiResponse)initializeResponse).DeviceName;
            _identificationDataService.SetActiveDeviceName(identificationData.DeviceName);

            return new ExtendedInitializeDtmUiResponse { IdentificationData = identificationData };
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Apparently no extra exception handling required.")]
        protected override void ReadParametersFromDevice(IEnumerable<string> parameterIds)
        {
            // Exceptions from the device communication are not caught here.
            _deviceCommunication.ReadParametersFromDevice(parameterIds);
        }

        protected override void WriteParametersToDevice(IEnumerable<string> parameterIds, IWorkingCopy onlineWorkingCopy)
        {
            // Write exceptions are passed on, so callers learn that a write failed.
            _deviceCommunication.WriteParametersToDevice(parameterIds, onlineWorkingCopy);
        }

        protected override DtmResponseMessage HandleApplyChangesRequest(ApplyChangesRequest applyChangesRequest)
        {
            // Device data is marked Modified after every apply, whatever the base result, which
            // sets one of the conditions for the read-back prompt in Unregister.
            var result = base.HandleApplyChangesRequest(applyChangesRequest);
            ((DeviceData)DeviceModel.DeviceData).SetDeviceDataState(ModificationInDevice.Modified);

            return result;
        }
    }
}
