/*
 * Serves UI requests for the active device type and for online device reads against the shared
 * device model, using the topic table from the base class. The read passes the request payload
 * straight to the model's online read operation. The response returns that payload unchanged, with
 * a fixed error text and a log entry if anything throws. Both handlers are registered once in the
 * constructor, so a repeated topic key would throw there.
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
    public class CoreObserveMessageUiHandler : CoreMessageHandler
    {
        #region Fields

        /// <summary>
        /// The logger is static, so every instance of this handler logs through one logger.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreObserveMessageUiHandler>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;

        #endregion

        #region Constructor

        public CoreObserveMessageUiHandler(
            ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            KnownMessageTypes.Add(Topics.ReadActiveDeviceTypeTopic, async r => await ReadActiveDeviceType(r));

            KnownMessageTypes.Add(Topics.ReadOnlineDataTopic, async r => await ReadOnlineData(r));
        }
        #endregion

        #region Private metods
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

        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            var error = string.Empty;

            try
            {
                // Unlike the diagnosis handler, this passes the payload as given, with no cast and
                // no ActiveDeviceType fill, so no type check happens in this method.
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
                                                                                                       request
                                                                                                       .Payload),
                                             _coreDeviceModel.OnlineOperations.EndReadDataFromDevice);
            }
            catch (Exception e)
            {
                // The caller gets only this fixed text; the exception itself goes to the log.
                error = "Error reading online data";
                Logger.Error(error, e, nameof(ReadOnlineData));
            }

            // Success and failure both return the original payload, so only the error string tells
            // them apart.
            return new CoreResponseMessage(
                                           request.RequestId,
                                           request.Topic,
                                           request.Payload,
                                           error);
        }
        #endregion
    }
}
