/*
 * Answers simulation-specific UI requests by mapping request topics to async handlers. The
 * constructor stores the device model and registers three topics (active device type, online data
 * read and online data write) in the base class's KnownMessageTypes table. ReadActiveDeviceType
 * builds its reply from that shared device model.
 */
using System.Threading.Tasks;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.Interfaces;
using Telsarel.Core.MessageHandlers;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Act20mFrqAo.Dtm.MessageHandlers
{
    /// <summary>
    /// Implementation of the simulation specific messages coming from UI to - DataAccess layer
    /// </summary>
    public partial class SimulationUiMessageHandler : CoreMessageHandler
    {
        private static readonly ICoreLogger Logger = LogManager<SimulationUiMessageHandler>.GetLogger();

        private readonly ICoreDeviceModel _coreDeviceModel;

        /// <summary>
        /// Constructor for a simulation device
        /// </summary>
        public SimulationUiMessageHandler(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
            // Each lambda awaits its handler, so a registered topic yields that handler's response
            // message.
            KnownMessageTypes.Add(Topics.ReadActiveDeviceTypeTopic, async r => await ReadActiveDeviceType(r));
            KnownMessageTypes.Add(Topics.ReadOnlineDataTopic, async r => await ReadOnlineData(r));
            KnownMessageTypes.Add(Topics.WriteOnlineDataTopic, async r => await WriteOnlineData(r));
        }

        private async Task<ICoreResponseMessage> ReadActiveDeviceType(ICoreRequestMessage request)
        {
            var error = string.Empty;
            // The reply echoes the request's RequestId and Topic so the caller can pair it with
            // its request. ActiveDeviceType is read when the Task.Run work runs, not when the
            // request arrives.
            return await Task.Run(() => new CoreResponseMessage(request.RequestId, request.Topic, _coreDeviceModel.CoreData.ActiveDeviceType, error));
        }
    }
}
