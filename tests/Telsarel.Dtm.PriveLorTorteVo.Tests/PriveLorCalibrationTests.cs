using System.Linq;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    [Collection("PriveLor")] // one DTM at a time: the DTM keeps its scaling in static fields
    public class PriveLorCalibrationTests
    {
        [Fact]
        public void InputCalibrationRunsInTheUserCalibrationMode()
        {
            var host = new PriveLorHost(PriveLorHost.NewDevice());
            host.GoOnline();

            var response = host.SendFc70(StandardFunctions.CalibrationForAdvancedUsers, 70, 3, 0x21); // calibrate input, 10 V range

            Assert.IsType<Act20pPriveLorSpecificFunctionResponse>(response);
            Assert.Equal(new[] { "0,1", "3,33" }, host.Fc70.PrivateRequests.Select(r => string.Join(",", r)).ToArray());
        }
    }
}
