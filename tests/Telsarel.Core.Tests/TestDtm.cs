using System.IO;
using Cynorix.Dtm;
using Telsarel.Core.Communications;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Datatypes.Cbx.Dtm;

namespace Telsarel.Core.Tests
{
    /// <summary>A small DTM built on the core the way the DTMs are: its data, device model and configuration.</summary>
    public class TestData : CoreParameterData<TestData>
    {
        private ushort _mode;
        private ushort _setpoint;

        public TestData() : base(ReadDataModel())
        {
        }

        public static string ReadDataModel()
        {
            using (var stream = typeof(TestData).Assembly.GetManifestResourceStream("Telsarel.Core.Tests.DataModel.xml"))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        [DataItem("di_mode")]
        public ushort Mode
        {
            get => _mode;
            set => OnPropertyChanged(ref _mode, value);
        }

        [DataItem("di_setpoint")]
        public ushort Setpoint
        {
            get => _setpoint;
            set => OnPropertyChanged(ref _setpoint, value);
        }
    }

    public class TestDeviceModel : CoreDeviceModel
    {
        public TestDeviceModel(ICoreDeviceCommunication communication) : base(new TestData(), communication)
        {
        }
    }

    public class TestDtmConfiguration : CoreDtmConfiguration
    {
        public TestDtmConfiguration() : base(new TestData())
        {
        }

        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            return new DeviceIdentInfo<CbxDeviceIdentInfo>(DeviceSupportLevel.Supported, new CbxDeviceIdentInfo(
                new DeviceIdentValue<string>(d.BusProtocolVersion), new DeviceIdentValue<string>("Telsarel"),
                new DeviceIdentValue<string>(typeConfigName), new DeviceIdentValue<string>(d.SoftwareRevision),
                new DeviceIdentValue<string>(d.HardwareRevision)));
        }
    }
}
