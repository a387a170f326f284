using System.Linq;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
using Telsarel.Dtm.Act20pPriveLor.Shared.Messages;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    [Collection("PriveLor")] // one DTM at a time: the DTM keeps its scaling in static fields
    public class PriveLorSimulationTests
    {
        [Fact]
        public void AlarmSimulationForcesTheControllerOutput()
        {
            var host = new PriveLorHost(PriveLorHost.NewDevice());
            host.GoOnline();

            // As the simulation page sends it: control output, force on, digital controller output.
            var response = host.SendFc70(StandardFunctions.Simulation, 0x46, 0x11, 0x1D, 0x08, 0, 0);

            Assert.IsType<Act20pPriveLorSpecificFunctionResponse>(response);
            Assert.Equal("17,29,8,0,0", string.Join(",", host.Fc70.PrivateRequests.Single()));
        }
    }
}
