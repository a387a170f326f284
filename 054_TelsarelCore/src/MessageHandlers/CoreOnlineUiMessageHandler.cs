/*
 * Answers UI requests for online device work: reading the active device type, reading and writing
 * parameter data, reporting whether the device still matches its data set, and loading or storing
 * the whole data set. The constructor maps each topic to a handler in KnownMessageTypes. The
 * handlers wrap the online operations' Begin/End pairs with Task.Factory.FromAsync. Each reply is
 * a CoreResponseMessage carrying the request id and topic, and failures of the device calls are
 * reported in its error text.
 */
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Properties;
using Telsarel.Core.Shared;

using System;
using System.Threading.Tasks;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreOnlineUiMessageHandler : CoreMessageHandler
    {
        private readonly ICoreDeviceModel _coreDeviceModel;
        private static readonly ICoreLogger Logger = LogManager<CoreOnlineUiMessageHandler>.GetLogger();

        public CoreOnlineUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            KnownMessageTypes.Add(Topics.ReadActiveDeviceTypeTopic, async r => await ReadActiveDeviceType(r));
            KnownMessageTypes.Add(Topics.ReadOnlineDataTopic, async r => await ReadOnlineData(r));
            KnownMessageTypes.Add(Topics.WriteOnlineDataTopic, async r => await WriteOnlineData(r));
            // GetSyncStatus is synchronous, so the async lambda only wraps its result in a
            // completed task.
            KnownMessageTypes.Add(Topics.ReadOfflineOnlineDataSyncStatusTopic, async r => GetSyncStatus(r));
            KnownMessageTypes.Add(Topics.LoadDatasetFromDeviceTopic, async r => await LoadDatasetFromDeviceTopic(r));
            KnownMessageTypes.Add(Topics.StoreDatasetToDeviceTopic, async r => await StoreDatasetToDeviceTopic(r));
        }

        private async Task<ICoreResponseMessage> ReadActiveDeviceType(ICoreRequestMessage request)
        {
            var errorMessage = string.Empty;
            // Reads the active device type on a thread-pool thread and returns it with an empty
            // error text.
            var result =
                await Task.Run(() => new CoreResponseMessage(request.RequestId, request.Topic, _coreDeviceModel.CoreData.ActiveDeviceType, errorMessage));
            return result;
        }

        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            var errorMessage = string.Empty;
            try
            {
                // The request payload is passed as the state of the read and is returned in the
                // response. The progress callback fills in the read progress message using the DTM
                // identity name.
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                        (info, state) =>
                        {
                            info.Message = string.Format(Resources.SetOnlineParameterReadProgressMessage, _coreDeviceModel.DtmComponent.RuntimeInformation.DtmIdentity.Name);
                        },
                        null,
                        request.Payload), _coreDeviceModel.OnlineOperations.EndReadDataFromDevice);
            }
            catch (Exception ex)
            {
                ((ICoreParameterDataIdValue) request.Payload).ParameterDetails = null;
                Logger.Error(errorMessage, ex);
            }
            // Success is judged only by ParameterDetails. The catch clears it when the read
            // throws, and a read that leaves it null is reported the same way.
            if (((ICoreParameterDataIdValue)request.Payload).ParameterDetails == null)
            {
                errorMessage = "Error reading online data";
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, errorMessage);
        }

        private async Task<ICoreResponseMessage> WriteOnlineData(ICoreRequestMessage request)
        {
            var errorMessage = string.Empty;
            try
            {
                // Same pattern as ReadOnlineData, with the save progress message and an empty
                // completion callback.
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice(
                        (info, state) =>
                        {
                            info.Message = string.Format(Resources.SetOnlineParameterSaveProgressMessage, _coreDeviceModel.DtmComponent.RuntimeInformation.DtmIdentity.Name);
                        },
                        s => { }, request.Payload), _coreDeviceModel.OnlineOperations.EndWriteDataToDevice);
            }
            catch (Exception ex)
            {
                ((ICoreParameterDataIdValue) request.Payload).ParameterDetails = null;
                Logger.Error(errorMessage, ex);
            }
            // Only a write that leaves ParameterDetails set flags the device model with
            // DataSetModified.
            if (((ICoreParameterDataIdValue)request.Payload).ParameterDetails == null)
            {
                errorMessage = "Error writing online data";
            }
            else
            {
                _coreDeviceModel.SetModifiedInDevice(Cynorix.Dtm.DataAccess.ModificationInDevice.DataSetModified);
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, errorMessage);
        }

        private ICoreResponseMessage GetSyncStatus(ICoreRequestMessage request)
        {
            var errorMessage = string.Empty;
            // Stays null while offline. When online it is true only if ModifiedInDevice is
            // NotModified, for example false after a DataSetModified flag.
            bool? result = null;
            if (_coreDeviceModel.IsOnline)
            {
                result = (_coreDeviceModel.DeviceData.ModifiedInDevice ==
                          Cynorix.Dtm.DataAccess.ModificationInDevice.NotModified);
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, result, errorMessage);
        }

        private async Task<ICoreResponseMessage> LoadDatasetFromDeviceTopic(ICoreRequestMessage request)
        {
            var errorMessage = string.Empty;
            try
            {
                // Reads the whole data set with no progress text and a null state, so the request
                // payload is not used. Unlike ReadOnlineData, the exception message becomes the
                // error text, and the payload is echoed back unchanged.
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, ar => { }, null), (result) =>
                { _coreDeviceModel.OnlineOperations.EndReadDataFromDevice(result); });
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                Logger.Error(errorMessage, ex);
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, errorMessage);
        }

        private async Task<ICoreResponseMessage> StoreDatasetToDeviceTopic(ICoreRequestMessage request)
        {
            var errorMessage = string.Empty;
            try
            {
                // Stores the whole data set with empty callbacks and a null state, reporting any
                // exception message as the error text.
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, ar => { }, null), (result) => { _coreDeviceModel.OnlineOperations.EndWriteDataToDevice(result); });
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                Logger.Error(errorMessage, ex);
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, errorMessage);
        }
    }
}
