/*
 * Serves online-data requests that arrive by topic. The constructor maps each topic to a method
 * that reads from or writes to the device through the model's Begin/End online operations, or that
 * reports whether the device data is in sync. Every method answers with a CoreResponseMessage that
 * echoes the request id and topic. Exceptions from the device operations are caught and turned
 * into an error string instead of being rethrown, so callers learn of a failure only through that
 * string.
 */
using System;
using System.Threading.Tasks;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

using Topics = Telsarel.Core.Shared.Topics;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreOnlineUiMessageHandler : CoreMessageHandler
    {
        private readonly ICoreDeviceModel _coreDeviceModel;

        private static readonly ICoreLogger Logger = LogManager<CoreOnlineUiMessageHandler>.GetLogger();

        public CoreOnlineUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            // KnownMessageTypes comes from CoreMessageHandler. Each entry ties one topic to the
            // method that answers it.
            KnownMessageTypes.Add(Topics.ReadOnlineDataTopic, async r => await ReadOnlineData(r));
            KnownMessageTypes.Add(Topics.WriteOnlineDataTopic, async r => await WriteOnlineData(r));
            // GetSyncStatus is synchronous, so this async lambda completes without awaiting
            // anything.
            KnownMessageTypes.Add(Topics.ReadOfflineOnlineDataSyncStatusTopic, async r => GetSyncStatus(r));
            KnownMessageTypes.Add(Topics.LoadDatasetFromDeviceTopic, async r => await LoadDatasetFromDeviceTopic(r));
            KnownMessageTypes.Add(Topics.StoreDatasetToDeviceTopic, async r => await StoreDatasetToDeviceTopic(r));
        }

        /// <summary>
        /// FromAsync turns the Begin/End read pair into an awaitable Task. The request payload is
        /// passed as the read's data argument, and the same object goes back as the response
        /// payload.
        /// </summary>
        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            string error = string.Empty;

            try
            {
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                    (info, state) => //Progress dialog
                    {
                        // The progress text comes from a resource format string filled with the
                        // DTM's identity name.
                        info.Message = string.Format(Properties.Resources.SetOnlineParameterReadProgressMessage, _coreDeviceModel.DtmComponent.RuntimeInformation.DtmIdentity.Name);
                    },
                    null, request.Payload
                ), _coreDeviceModel.OnlineOperations.EndReadDataFromDevice);
            }
            catch (Exception ex)
            {
                // The exception is logged, but the caller receives only this fixed message.
                error = "Error reading online data";
                Logger.Error(error, ex, "ReadOnlineData");
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }

        private async Task<ICoreResponseMessage> WriteOnlineData(ICoreRequestMessage request)
        {
            string error = string.Empty;
            try
            {
                // The modified-in-device flag is set to No before the write starts.
                _coreDeviceModel.SetModifiedInDevice(Cynorix.Dtm.DataAccess.ModificationInDevice.No);
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginWriteDataToDevice(
                    (info, state) => //Progress Dialog
                    {
                        info.Message = string.Format(Properties.Resources.SetOnlineParameterSaveProgressMessage, _coreDeviceModel.DtmComponent.RuntimeInformation.DtmIdentity.Name);
                    },
                    ar => { }, request.Payload
                ), _coreDeviceModel.OnlineOperations.EndWriteDataToDevice);
            }
            catch(Exception ex)
            {
                error = "Error writing online data";
                Logger.Error(error, ex, "WriteOnlineData");
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }

        /// <summary>
        /// Returns null while offline. Otherwise it returns true only when ModifiedInDevice equals
        /// the enum's default value. The status, not the request payload, is sent back as the
        /// response payload.
        /// </summary>
        private ICoreResponseMessage GetSyncStatus(ICoreRequestMessage request)
        {
            bool? synchronized = null;
            string error = string.Empty;

            if (_coreDeviceModel.IsOnline)
            {
                synchronized = _coreDeviceModel.DeviceData.ModifiedInDevice == default(Cynorix.Dtm.DataAccess.ModificationInDevice);
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, synchronized, error);
        }

        private async Task<ICoreResponseMessage> LoadDatasetFromDeviceTopic(ICoreRequestMessage request)
        {
            string error = string.Empty;
            try
            {
                // Unlike ReadOnlineData, this passes null as the data argument and shows no
                // progress text. A failure returns the exception's message and is not logged.
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) =>
                {
                    //Progress Dialog
                },
                        ar => //State Callback
                        {
                        },
                        null //Async state
                ),
                result =>
                {
                    _coreDeviceModel.OnlineOperations.EndReadDataFromDevice(result);
                });
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }

        private async Task<ICoreResponseMessage> StoreDatasetToDeviceTopic(ICoreRequestMessage request)
        {
            string error = string.Empty;
            try
            {
                // Works as the write counterpart of LoadDatasetFromDeviceTopic. It also passes a
                // null data argument and empty callbacks, and it returns an unlogged exception
                // message as the error.
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) =>
                {
                    //Progress Dialog
                },
                        ar => //State Callback
                        {
                        },
                        null //Async state
                ),
                result =>
                {
                    _coreDeviceModel.OnlineOperations.EndWriteDataToDevice(result);
                });
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }
    }
}
