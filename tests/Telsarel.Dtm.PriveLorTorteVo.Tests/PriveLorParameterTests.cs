using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class PriveLorParameterTests
    {
        [Fact]
        public void UploadReadsTheDeviceParametersIntoTheOfflineDataset()
        {
            var device = PriveLorHost.NewDevice();
            device.HoldingRegisters[11] = 19500; // output high 19.5 mA
            var host = new PriveLorHost(device);

            Assert.IsType<Act20pPriveLorOfflineDataSet>(host.Model.OfflineDataset);
            host.GoOnline();
            host.Upload();

            Assert.Equal(19.5f, host.Offline<float>("OutputHigh"));
        }
    }
}
