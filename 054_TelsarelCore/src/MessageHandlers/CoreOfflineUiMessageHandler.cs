/*
 * Serves UI requests that work on the offline copy of device parameters held by the shared device
 * model, and also moves data between that copy and the device. Parameter reads and writes go
 * through InstanceDataSource. After each write or reset, the code reads the communication timeout
 * and retry count back from that store and pushes them into CoreDeviceCommunication. Load and
 * store run the model's online Begin/End operations. The sync-status query checks the model's
 * modification marker. Handlers answer with a CoreResponseMessage that carries the request's id
 * and topic.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Cynorix.Dtm.DataAccess;

using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreOfflineUiMessageHandler : CoreMessageHandler
    {
        #region Fields

        /// <summary>
        /// This is the shared device model. Every handler reads it, and the write paths change its
        /// modification marker and its communication settings.
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        #endregion

        #region Constructor

        public CoreOfflineUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            KnownMessageTypes.Add(Topics.ReadActiveDeviceTypeTopic, async r => await ReadActiveDeviceType(r));

            KnownMessageTypes.Add(Topics.ReadOfflineDataTopic, async r => await ReadOfflineData(r));

            KnownMessageTypes.Add(Topics.WriteOfflineDataTopic, async r => await WriteOfflineData(r));

            // GetSyncStatus is synchronous; the async lambda only wraps its result in a completed
            // task so it fits the table's delegate type.
            KnownMessageTypes.Add(Topics.ReadOfflineOnlineDataSyncStatusTopic, async r => this.GetSyncStatus(r));

            KnownMessageTypes.Add(Topics.LoadDatasetFromDeviceTopic, async r => await LoadDatasetFromDevice(r));

            KnownMessageTypes.Add(Topics.StoreDatasetToDeviceTopic, async r => await StoreDatasetToDevice(r));

            KnownMessageTypes.Add(Topics.ResetOfflineDataTopic, async r => await ResetOfflineDataToDefaultValues(r));
        }
        #endregion

        #region Private methods
        private async Task<ICoreResponseMessage> ReadActiveDeviceType(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // Task.Run only moves building the response onto the thread pool; the error is always
            // empty here.
            var coreResponseMessage = await Task.Run(() => new CoreResponseMessage(
                                                                                   request.RequestId,
                                                                                   request.Topic,
                                                                                   _coreDeviceModel.CoreData.ActiveDeviceType,
                                                                                   error));

            return coreResponseMessage;
        }

        private async Task<ICoreResponseMessage> ReadOfflineData(ICoreRequestMessage request)
        {
            var error = string.Empty;
            // The object initializer at once replaces the empty dictionary passed to the
            // constructor with what ReadData returns for the request payload. There is no try
            // block, so a failed cast or read leaves HandleMessage as an exception rather than as
            // an error string.
            var coreParameterData = new CoreParameterDataIdValue(new Dictionary<string, string>())
                                    {
                                        ParameterDetails =
                                            await _coreDeviceModel.InstanceDataSource.ReadData((ICoreParameterDataIdValue)request.Payload)
                                    };

            // Unlike the write paths, this response carries a new parameter object instead of the
            // request payload.
            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           coreParameterData,
                                           error);
        }

        private async Task<ICoreResponseMessage> WriteOfflineData(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // The payload, cast to ICoreParameterDataIdValue, is what gets written. A false result
            // becomes the error text, but a failed cast or a thrown exception is not caught here.
            var writeSucceded =
                await _coreDeviceModel.InstanceDataSource.WriteData((ICoreParameterDataIdValue)request.Payload);

            if (!writeSucceded)
            {
                error = "Error writing offline data";
            }
            else
            {
                // Only a successful write marks the data as ModifiedByLocalUi. GetSyncStatus later
                // compares this marker against ModifiedByDevice.
                _coreDeviceModel.SetModifiedInDtm(ModificationInDtm.ModifiedByLocalUi);
            }

            // This runs whether or not the write succeeded. A one-key request with a null value
            // asks the store for the current DtmCommunicationTimeOut, and Result waits for the
            // answer.
            var timeOutResult =
                _coreDeviceModel.InstanceDataSource.ReadData(
                                                             new CoreParameterDataIdValue(
                                                                 new Dictionary<string, string>
                                                                     {
                                                                         {
                                                                             "DtmCommunicationTimeOut",
                                                                             null
                                                                         }
                                                                     })).Result;

            var retryCountResult =
                _coreDeviceModel.InstanceDataSource.ReadData(
                                                             new CoreParameterDataIdValue(
                                                                 new Dictionary<string, string>
                                                                     {
                                                                         {
                                                                             "DtmCommunicationRetryCount",
                                                                             null
                                                                         }
                                                                     })).Result;

            // Convert.ToUInt16 turns each stored value into a setting: for example "30" becomes 30
            // and null becomes 0. A value outside 0 to 65535 throws OverflowException, and
            // non-numeric text throws FormatException.
            _coreDeviceModel.CoreDeviceCommunication.CommunicationRequestTimeOut =
                Convert.ToUInt16(timeOutResult["DtmCommunicationTimeOut"]);
            _coreDeviceModel.CoreDeviceCommunication.CommunicationRetryCount =
                Convert.ToUInt16(retryCountResult["DtmCommunicationRetryCount"]);

            // The caller gets its own payload back, so only the error string shows whether the
            // write worked.
            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           request.Payload,
                                           error);
        }

        private ICoreResponseMessage GetSyncStatus(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // Null means unknown, because the status is computed only while the model is online.
            bool? result = null;

            if (_coreDeviceModel.IsOnline)
            {
                // This is true when the model's marker is ModifiedByDevice and false for any other
                // value, such as ModifiedByLocalUi after a local write.
                result = _coreDeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.ModifiedByDevice;
            }

            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           result,
                                           error);
        }

        private async Task<ICoreResponseMessage> LoadDatasetFromDevice(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                // Unlike the online read handlers, this passes null instead of a parameter set,
                // and both callbacks are empty. The End call is wrapped in a lambda but is awaited
                // the same way as passing the method directly.
                await Task.Factory.FromAsync(
                                             _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                                                                                                       (
                                                                                                        info,
                                                                                                        state) =>
                                                                                                       {
                                                                                                       },
                                                                                                       ar =>
                                                                                                       {
                                                                                                       },
                                                                                                       null),
                                             result =>
                                                 _coreDeviceModel.OnlineOperations.EndReadDataFromDevice(result));
            }
            catch (Exception e)
            {
                // Here the exception's own message becomes the error text, and nothing is logged.
                error = e.Message;
            }

            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           request.Payload,
                                           error);
        }

        private async Task<ICoreResponseMessage> StoreDatasetToDevice(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                // This follows the same pattern as the load, using the write Begin/End pair with a
                // null parameter argument; any exception's message becomes the error text.
                await Task.Factory.FromAsync(
                                             _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice(
                                                                                                      (
                                                                                                       info,
                                                                                                       state) =>
                                                                                                      {
                                                                                                      },
                                                                                                      ar =>
                                                                                                      {
                                                                                                      },
                                                                                                      null),
                                             result =>
                                                 _coreDeviceModel.OnlineOperations.EndWriteDataToDevice(result));
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           request.Payload,
                                           error);
        }

        private async Task<ICoreResponseMessage> ResetOfflineDataToDefaultValues(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // The payload is written the same way as in WriteOfflineData, but this method leaves
            // the modification marker as it was, so a reset alone does not change what
            // GetSyncStatus reports.
            var writeSucceded =
                await _coreDeviceModel.InstanceDataSource.WriteData((ICoreParameterDataIdValue)request.Payload);

            if (!writeSucceded)
            {
                error = "Error writing offline data";
            }

            // The communication settings are reloaded after the reset even if the write failed, so
            // CoreDeviceCommunication gets whatever values the store now holds, converted with the
            // same rules as in WriteOfflineData.
            var timeOutResult =
                _coreDeviceModel.InstanceDataSource.ReadData(
                                                             new CoreParameterDataIdValue(
                                                                 new Dictionary<string, string>
                                                                     {
                                                                         {
                                                                             "DtmCommunicationTimeOut",
                                                                             null
                                                                         }
                                                                     })).Result;

            var retryCountResult =
                _coreDeviceModel.InstanceDataSource.ReadData(
                                                             new CoreParameterDataIdValue(
                                                                 new Dictionary<string, string>
                                                                     {
                                                                         {
                                                                             "DtmCommunicationRetryCount",
                                                                             null
                                                                         }
                                                                     })).Result;

            _coreDeviceModel.CoreDeviceCommunication.CommunicationRequestTimeOut =
                Convert.ToUInt16(timeOutResult["DtmCommunicationTimeOut"]);
            _coreDeviceModel.CoreDeviceCommunication.CommunicationRetryCount =
                Convert.ToUInt16(retryCountResult["DtmCommunicationRetryCount"]);

            // This notifies the UI on DatasetLoadedFromDeviceTopic with no data. It is sent on
            // success and on failure alike, after the settings have been applied.
            _coreDeviceModel.SendUiTopic(UiTopics.DatasetLoadedFromDeviceTopic, null);

            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           request.Payload,
                                           error);
        }
        #endregion
    }
}
