/*
 * Serves the UI's online-data topic by reading from the device through the device model's
 * Begin/End read pair, awaited as a task. It answers with the request's own payload and an error
 * text.
 */
using System;
using System.Threading.Tasks;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreObserveMessageUiHandler : CoreMessageHandler
    {
        private static readonly ICoreLogger Logger = LogManager<CoreObserveMessageUiHandler>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreObserveMessageUiHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            KnownMessageTypes.Add(Topics.ReadOnlineDataTopic, async r => await ReadOnlineData(r));
        }

        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                // Unlike the dataset loads, this call passes the request payload as the async
                // state of the Begin call; the response returns the same payload object.
                await Task.Factory.FromAsync(_coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                    (info, state) => { }, ar => { }, request.Payload), _coreDeviceModel.OnlineOperations.EndReadDataFromDevice);
            }
            catch (Exception e)
            {
                // A fixed message is returned instead of the exception text, which goes only to
                // the log.
                error = "Error reading online data";
                Logger.Error(error, e, "ReadOnlineData");
            }

            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }
    }
}
