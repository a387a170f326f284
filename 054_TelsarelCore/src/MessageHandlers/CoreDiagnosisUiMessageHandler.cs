/*
 * Answers two UI request topics against the shared device model: one returns the model's active
 * device type, the other runs a device read through the model's online operations and echoes the
 * request payload back. Both handlers are registered in the base-class topic table in the
 * constructor, and a failed read becomes an error string in the response instead of an exception.
 */
using System;
using System.Threading.Tasks;

using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.MessageHandlers
{
    public class CoreDiagnosisUiMessageHandler : CoreMessageHandler
    {
        #region Fields

        private static readonly ICoreLogger Logger = LogManager<CoreDiagnosisUiMessageHandler>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;

        #endregion

        #region Constructor

        public CoreDiagnosisUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            // Topics which are send from the UI to the Model

            KnownMessageTypes.Add(Topics.ReadActiveDeviceTypeTopic, async r => await ReadActiveDeviceType(r));

            // Dictionary.Add throws if the key equals a topic already in the table, so each topic
            // can be registered only once per handler.
            KnownMessageTypes.Add(Topics.ReadOnlineDataTopic, async r => await ReadOnlineData(r));
        }

        #endregion

        #region Private methods
        private async Task<ICoreResponseMessage> ReadActiveDeviceType(ICoreRequestMessage request)
        {
            var error = string.Empty;

            // Task.Run only moves building the response onto the thread pool; the error stays
            // empty, so this request never reports a failure.
            var coreResponseMessage = await Task.Run(() => new CoreResponseMessage(
                request.RequestId,
                request.Topic,
                _coreDeviceModel.CoreData.ActiveDeviceType,
                error));

            return coreResponseMessage;
        }

        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                var requestData = (ICoreParameterDataIdValue)request.Payload;

                // When the caller asks for ActiveDeviceType, its value is filled in from the
                // model's current data before the device read starts.
                if (requestData.ParameterDetails.ContainsKey("ActiveDeviceType"))
                {
                    requestData.ParameterDetails["ActiveDeviceType"] = _coreDeviceModel.CoreData.ActiveDeviceType;
                }

                // FromAsync turns the Begin/End pair into an awaitable task, and both callbacks
                // are empty. Exceptions from the cast, the Begin call or the End call surface
                // inside this try and are caught below.
                await Task.Factory.FromAsync(
                _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice(
                    (info, state) =>
                    {
                    },
                    ar =>
                    {
                    },
                    requestData),
                _coreDeviceModel.OnlineOperations.EndReadDataFromDevice);
            }
            catch (Exception e)
            {
                error = "Error reading online data";
                Logger.Error(error, e, nameof(ReadOnlineData));
            }

            // request.Payload is the same object that was cast to requestData, so the response
            // includes any ActiveDeviceType value set above.
            return new CoreResponseMessage(
                request.RequestId,
                request.Topic,
                request.Payload,
                error);
        }
        #endregion
    }
}
