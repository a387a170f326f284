/*
 * A minimal DTM built on the Telsarel core for the tests. TestData binds three ushort properties
 * to data items of an embedded XML data model, and TestDeviceModel and TestDtmConfiguration are
 * built on it. TestDtmHost wires configuration, runtime information, component and device model
 * together as the runtime would. GoOnline, Upload and Download all use the communication object
 * created in the host's constructor, and they reach a device only when a parent channel was passed
 * in. The gateway flag and TestScanning give a model a child channel whose scan returns a list the
 * test fills.
 */
using System.IO;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Fdt;
using Fdt.Frame;
using static Fdt.UserInfo;
using FieldDevices;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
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
        private ushort _typeCode;

        /// <summary>
        /// Each instance reads the data model again from the embedded resource and hands its text
        /// to the base class.
        /// </summary>
        public TestData() : base(ReadDataModel())
        {
        }

        public static string ReadDataModel()
        {
            // If the resource name does not match, the stream is null and the StreamReader
            // constructor throws ArgumentNullException.
            using (var stream = typeof(TestData).Assembly.GetManifestResourceStream("Telsarel.Core.Tests.DataModel.xml"))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// DataItem links the property to the data model entry with this id. Each setter goes
        /// through OnPropertyChanged with its backing field passed by reference.
        /// </summary>
        [DataItem("di_mode")]
        public ushort Mode
        {
            get => _mode;
            set => OnPropertyChanged(ref _mode, value);
        }

        [DataItem("di_typecode")]
        public ushort TypeCode
        {
            get => _typeCode;
            set => OnPropertyChanged(ref _typeCode, value);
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
        /// <summary>
        /// This is fixed at construction and read when the core calls Initialize.
        /// </summary>
        private readonly bool _isGateway;

        /// <summary>
        /// Every model gets its own new TestData, so hosts share no parameter values.
        /// </summary>
        public TestDeviceModel(ICoreDeviceCommunication communication, bool isGateway = false) : base(new TestData(), communication)
        {
            _isGateway = isGateway;
        }

        /// <summary>A gateway offers its children a system-bus channel with sub-topology and scanning.</summary>
        protected override void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            // A plain device returns here without setting up any child side.
            if (!_isGateway)
                return;
            // The sub-topology and scanning objects are created first, because the child channel
            // is built from them.
            CoreChildSubTopology = new CoreSystemBusChildSubTopology(this);
            CoreChildScanning = new TestScanning(this);
            ChildCommunicationChannel = new ChildCommunicationChannel(null, CoreChildSubTopology, CoreChildScanning);
        }
    }

    /// <summary>The DTM's own scan: it reports the modules it was told are on the bus.</summary>
    public class TestScanning : CoreChildScanning
    {
        public TestScanning(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        /// <summary>
        /// Tests fill this list before a scan. Scan returns it as it is, ignoring channel, request,
        /// progress and cancellation.
        /// </summary>
        public FdtList<DeviceScanInfo> Found { get; } = new FdtList<DeviceScanInfo>();

        protected override FdtList<DeviceScanInfo> Scan(string channelId, ScanRequest request, ProgressCallback<FdtList<DeviceScanInfo>> progress,
            DtmOperationCancellationToken cancellationToken) => Found;
    }

    /// <summary>
    /// Runs the test DTM the way the runtime does: catalogue from its configuration, a component with
    /// an in-memory data set, the device model initialised for a new data set, and (with a device)
    /// the parent channel to a CBX adapter in front of a Modbus RTU device.
    /// </summary>
    public class TestDtmHost
    {
        /// <summary>
        /// Every argument is optional. Without a parent there is no parent channel, without a
        /// communication object a new CoreCbxCommunication is used, and without a device type the
        /// configuration's own catalogue is used.
        /// </summary>
        public TestDtmHost(IChildCommunication parent = null, UserLevel userLevel = UserLevel.Maintenance,
            CoreDeviceCommunication communication = null, ITypeConfiguration deviceType = null,
            bool isGateway = false, IFrameApplication frame = null)
        {
            var configuration = new TestDtmConfiguration();
            configuration.Initialize(null, null, null);
            // The first device type becomes the active one, so an explicit deviceType replaces the
            // whole catalogue.
            var deviceTypes = deviceType != null ? new[] { deviceType } : configuration.GetDeviceTypes(null).Cast<ITypeConfiguration>().ToArray();
            RuntimeInformation = new DtmRuntimeInformation(configuration.DtmIdentity, deviceTypes,
                deviceTypes[0].Identity.Id, new UserInfo("tester", userLevel));
            // The frame may be null; the dataset is a new DtmDataset for each host.
            Component = new DtmComponent(RuntimeInformation, new DtmDataset(), frame);
            Communication = communication ?? new CoreCbxCommunication();
            Model = new TestDeviceModel(Communication, isGateway);
            // DatasetState.New gives the data model's defaults; an empty list of topology changes
            // is passed.
            Model.Initialize(Component, DatasetState.New, new FdtList<ChangedTopologyNodes>(), null);

            // The parent channel is attached only after Initialize, under the name "Channel 0".
            if (parent != null)
                Component.ParentCommunicationChannel = new ParentCommunicationChannel(
                    new RuntimeParentCommunication(RuntimeInformation, parent, "Channel 0"));
        }

        public DtmRuntimeInformation RuntimeInformation { get; }
        public DtmComponent Component { get; }
        public CoreDeviceCommunication Communication { get; }
        public TestDeviceModel Model { get; }

        /// <summary>Goes online as the frame asks it to; true when the device was connected and checked.</summary>
        public bool GoOnline(int timeout = 10000)
        {
            // A timeout and retry count of 1 keep each failed connect attempt short for the tests
            // that wait on it.
            Communication.CommunicationRequestTimeOut = 1;
            Communication.CommunicationRetryCount = 1;
            ((ICommunicationController)Communication).StartCommunication(ConnectMode.Normal);
            // Returns the result of waiting up to the given timeout for the connect signal: false
            // if it never comes.
            return Communication.WaitForConnectSignal(timeout);
        }

        /// <summary>
        /// Upload and Download end their Begin call at once, so they block until the device read or
        /// write has finished.
        /// </summary>
        public void Upload() => Model.OnlineOperations.EndReadDataFromDevice(Model.OnlineOperations.BeginReadDataFromDevice(null, null, null));

        public void Download() => Model.OnlineOperations.EndWriteDataToDevice(Model.OnlineOperations.BeginWriteDataToDevice(null, null, null));
    }

    public class TestDtmConfiguration : CoreDtmConfiguration
    {
        public TestDtmConfiguration() : base(new TestData())
        {
        }

        /// <summary>
        /// Builds the CBX ident entry for one device type from the data model's ident data. It adds
        /// Telsarel and the type configuration name, and marks the device as supported.
        /// </summary>
        public override DeviceIdentInfo GetDeviceIdentInfo(CoreDeviceIdentInfo d, string typeConfigName)
        {
            return new DeviceIdentInfo<CbxDeviceIdentInfo>(DeviceSupportLevel.Supported, new CbxDeviceIdentInfo(
                new DeviceIdentValue<string>(d.BusProtocolVersion), new DeviceIdentValue<string>("Telsarel"),
                new DeviceIdentValue<string>(typeConfigName), new DeviceIdentValue<string>(d.SoftwareRevision),
                new DeviceIdentValue<string>(d.HardwareRevision)));
        }
    }
}
