using System;
using System.Linq;
using Cynorix.Dtm;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class PriveLorCalibrationTests
    {
        /// <summary>Opens the calibration page's business logic as the runtime does and sends it one FC70 request.</summary>
        private static DtmResponseMessage Calibrate(PriveLorHost host, params byte[] fc70Request)
        {
            var invokeId = Guid.NewGuid();
            var connector = host.Model.UserInterfaceConnector;
            connector.RegisterUserInterface(StandardFunctions.CalibrationForAdvancedUsers, invokeId);
            var request = new Act20pPriveLorSpecificFunctionRequest(invokeId) { Data = fc70Request };
            return connector.EndProcessMessages(connector.BeginProcessMessages(new DtmRequestMessage[] { request }, null, null, null)).Single();
        }

        [Fact]
        public void InputCalibrationRunsInTheUserCalibrationMode()
        {
            var host = new PriveLorHost(PriveLorHost.NewDevice());
            host.GoOnline();

            var response = Calibrate(host, 70, 3, 0x21); // calibrate input, 10 V range

            Assert.IsType<Act20pPriveLorSpecificFunctionResponse>(response);
            Assert.Equal(new[] { "0,1", "3,33" }, host.Fc70.PrivateRequests.Select(r => string.Join(",", r)).ToArray());
        }
    }
}
