/*
 * Answers the simulation page's read and write requests by running the device model's asynchronous
 * online read or write with the request payload as state, then returning that payload in the
 * response. Both methods follow one pattern. A failure is logged and marked by clearing the
 * payload's ParameterDetails, and the response carries an error text whenever ParameterDetails is
 * null afterwards.
 */
using System;
using System.Threading.Tasks;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;

namespace Telsarel.Act20mFrqAo.Dtm.MessageHandlers
{
    /// <summary>
    /// Reads and writes the simulation values the page asks for, through the device model's online operations.
    /// </summary>
    public partial class SimulationUiMessageHandler
    {
        private async Task<ICoreResponseMessage> ReadOnlineData(ICoreRequestMessage request)
        {
            var error = string.Empty;
            try
            {
                // FromAsync turns the Begin/End pair into an awaitable task. The payload goes in
                // as the state argument, and the empty progress callback drops any progress
                // reports.
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginReadDataFromDevice((info, state) => { }, null, request.Payload),
                    _coreDeviceModel.OnlineOperations.EndReadDataFromDevice);
            }
            catch (Exception e)
            {
                ((ICoreParameterDataIdValue)request.Payload).ParameterDetails = null;
                // Clearing ParameterDetails just above is the only way the failure reaches the
                // check below. The exception itself is not passed on to the caller.
                Logger.Error("Error reading simulation data", e, nameof(ReadOnlineData));
            }

            // This check also runs after a call that succeeded, so a read that completes with
            // ParameterDetails still null is reported as an error as well.
            if (((ICoreParameterDataIdValue)request.Payload).ParameterDetails == null)
            {
                error = "Error reading simulation data";
            }
            // The payload is returned in both cases, and on success the error string stays empty.
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }

        private async Task<ICoreResponseMessage> WriteOnlineData(ICoreRequestMessage request)
        {
            var error = string.Empty;
            try
            {
                // Unlike the read, this passes a non-null callback. The payload is cast to
                // ICoreParameterDataIdValue in the catch and in the check below, so any other
                // payload type throws InvalidCastException out of this method.
                await Task.Factory.FromAsync(
                    _coreDeviceModel.OnlineOperations.BeginWriteDataToDevice((info, state) => { }, s => { }, request.Payload),
                    _coreDeviceModel.OnlineOperations.EndWriteDataToDevice);
            }
            catch (Exception e)
            {
                ((ICoreParameterDataIdValue)request.Payload).ParameterDetails = null;
                Logger.Error("Error writing simulation data", e, nameof(WriteOnlineData));
            }

            if (((ICoreParameterDataIdValue)request.Payload).ParameterDetails == null)
            {
                error = "Error writing simulation data";
            }
            return new CoreResponseMessage(request.RequestId, request.Topic, request.Payload, error);
        }
    }
}
