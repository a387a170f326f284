using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    [Collection("PriveLor")] // one DTM at a time: the DTM keeps its scaling in static fields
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
            // The date registers were never set: the date reads as empty, not as a failed read.
            Assert.False(((OnlineValueParameter)host.Model.OnlineDataset.ParameterAccess.GetParameter("LastConfigDate")).IsInsecure);
        }
    
        [Fact]
        public void DownloadWritesTheChangedParameterInsideTheConfigurationMode()
        {
            var device = PriveLorHost.NewDevice();
            var host = new PriveLorHost(device);
            host.GoOnline();
            host.Upload();
            var workingCopy = host.Model.OfflineDataset.CreateWorkingCopy();
            workingCopy.ParameterAccess.SetParameterValue("OutputHigh", 19f);
            workingCopy.ParameterAccess.SetParameterValue("OutputLow", 4.002f);
            workingCopy.CommitChanges();

            host.Download();

            Assert.Equal(19000, device.HoldingRegisters[11]);
            // 4.002f * 1000 lands just under 4002 in float arithmetic; the register still gets 4002.
            Assert.Equal(4002, device.HoldingRegisters[10]);
            // FC70 sub-function 6 switches the configuration mode on before the write and off after it.
            Assert.Equal(new[] { "6,1", "6,0" }, host.Fc70.PrivateRequests.Select(r => string.Join(",", r)).ToArray());
        }

        [Fact]
        public void GoingOnlineReadsThePasswordRegisters()
        {
            var device = PriveLorHost.NewDevice();
            PriveLorHost.SetString(device, 1321, 4, "1234");
            PriveLorHost.SetString(device, 1325, 4, "CAL9");
            var host = new PriveLorHost(device);

            host.GoOnline();
            host.Upload();

            Assert.Equal("1234", host.Online<string>("ConfigurationPassword"));
            Assert.Equal("CAL9", host.Online<string>("CalibrationPassword"));
        }
    
        [Fact]
        public void CompareFindsTheDeviceValueThatDiffersFromTheDataset()
        {
            var device = PriveLorHost.NewDevice();
            var host = new PriveLorHost(device);
            host.GoOnline();
            host.Upload();
            device.HoldingRegisters[11] = 18000; // output high changed at the device

            var result = host.Model.Comparison.EndDeviceDataCompare(host.Model.Comparison.BeginDeviceDataCompare(null, null, null));

            Assert.True(result.IsDifferent);
            // Besides the output high only identification entries differ (the upload's own "configured by" marks).
            Assert.Single(result.Details, d => !d.Label.StartsWith("Device identification"));
            Assert.Contains(result.Details, d => d.Label == "Analog output -> Output High" && d.ValueInInstanceDataSet.StartsWith("20") && d.ValueInReference.StartsWith("18"));
        }
    }
}
