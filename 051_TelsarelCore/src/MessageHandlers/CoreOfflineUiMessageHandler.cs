/*
 * Handles the UI's offline work on the instance dataset, dataset transfers to and from the device,
 * and a sync check. Offline reads and writes go to the model's InstanceDataSource, while loads and
 * stores go through the OnlineOperations Begin/End pairs. The sync status reads the DTM
 * modification flag that the comparison handler sets, and writes mark the dataset modified in the
 * DTM. Only the load and store paths catch exceptions; read, write and sync-status errors
 * propagate to the dispatcher.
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
        private readonly ICoreDeviceModel _coreDeviceModel;
        
        public CoreOfflineUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            
            KnownMessageTypes.Add(Topics.ReadOfflineDataTopic, async r => await ReadOfflineData(r));
            KnownMessageTypes.Add(Topics.WriteOfflineDataTopic, async r => await WriteOfflineData(r));
            // GetSyncStatus is synchronous; the async lambda only wraps its result in a task.
            KnownMessageTypes.Add(Topics.ReadOfflineOnlineDataSyncStatusTopic, async r => GetSyncStatus(r));
            KnownMessageTypes.Add(Topics.LoadDatasetFromDeviceTopic, async r => await LoadDatasetFromDeviceTopic(r));
            KnownMessageTypes.Add(Topics.StoreDatasetToDeviceTopic, async r => await StoreDatasetToDeviceTopic(r));
        }
        
        private async Task<ICoreResponseMessage> ReadOfflineData(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // The payload must be an ICoreParameterDataIdValue or the cast throws. The reply is a
            // fresh object with an empty dictionary whose ParameterDetails hold what ReadData
            // returned.
            var result = new CoreParameterDataIdValue(new Dictionary<string, string>())
            {
                ParameterDetails = await _coreDeviceModel.InstanceDataSource.ReadData((ICoreParameterDataIdValue)request.Payload)
            };

            return new CoreResponseMessage(request.RequestId, request.Topic, result, error);
        }
        
        private async Task<ICoreResponseMessage> WriteOfflineData(ICoreRequestMessage request)
        {
            var error = string.Empty;
            
            // The flag is set before the write and stays set even when WriteData returns false.
            _coreDeviceModel.SetModifiedInDtm(ModificationInDtm.ModifiedInDtm);

            if (!await _coreDeviceModel.InstanceDataSource.WriteData((ICoreParameterDataIdValue)request.Payload))
            {
                // A false result is reported only as error text; the payload is echoed back either
                // way.
                error = "Error writing offline data";
            }
            
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }
        
        private ICoreResponseMessage GetSyncStatus(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // Stays null while the device is offline, so the response can say unknown as well as
            // in sync (true) or out of sync (false).
            bool? onlineOfflineSync = null;
            
            if(_coreDeviceModel.IsOnline) 
            {
                // True only after a comparison found no difference and set the flag to
                // ModifiedInDevice. A later offline write or a comparison that finds a difference
                // sets it to ModifiedInDtm, which gives false.
                onlineOfflineSync = _coreDeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.ModifiedInDevice;
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, onlineOfflineSync, error);
        }
        
        private async Task<ICoreResponseMessage> LoadDatasetFromDeviceTopic(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                // Same load as in the comparison handler: the payload is ignored and echoed back,
                // and any exception's message becomes the error text.
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, ar => { }, null),
                    result => { _coreDeviceModel.OnlineOperations.EndReadDataFromDevice(result); });
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }

        private async Task<ICoreResponseMessage> StoreDatasetToDeviceTopic(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, ar => { }, null),
                    result => { _coreDeviceModel.OnlineOperations.EndWriteDataToDevice(result); });
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }        
    }
}
