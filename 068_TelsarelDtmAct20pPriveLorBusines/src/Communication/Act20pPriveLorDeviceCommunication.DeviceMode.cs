/*
 * Switches a device mode by sending one private Modbus request over a connection taken from the
 * device model's communication provider. Each Begin/End pair is ended right away, so the method
 * blocks until each step finishes. The request is checked for exactly one private response, and
 * the connection is closed in the finally block even when the request or the check throws.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication
{
    public partial class Act20pPriveLorDeviceCommunication
    {
        /// <summary>
        /// Switches one of the device's modes on or off with its FC70 sub-function
        /// (function code 70, sub-function, 1 = on / 0 = off).
        /// </summary>
        public void ConfigurePriveLorDeviceMode(Definitions.Act20pPriveLorSpecificSubFunctions subFunction, bool enable)
        {
            var provider = DeviceModel.CommunicationProvider;
            var connection = provider.EndGetConnection(provider.BeginGetConnection(null, null));
            try
            {
                // The frame is {70, sub-function, 1} to enable or {70, sub-function, 0} to
                // disable.
                var request = new ModbusPrivateRequest(new byte[] { 70, (byte)subFunction, (byte)(enable ? 1 : 0) });
                var responses = provider.EndCommunicationRequest(
                    provider.BeginCommunicationRequest(new FdtList<TransactionRequest> { request }, connection, null, null, null));
                // No response, more than one, or any other response type counts as rejection.
                if (responses.Count != 1 || !(responses[0] is ModbusPrivateResponse))
                {
                    throw new InvalidOperationException(string.Format("The device did not accept sub-function {0} of function 70.", subFunction));
                }
            }
            finally
            {
                // Runs after the success path and after any exception, so every opened connection
                // is closed.
                provider.EndCloseConnection(provider.BeginCloseConnection(connection, null));
            }
        }
    }
}
