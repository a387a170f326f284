/*
 * Adapts a Task-based device model, held as Core, to the IAsyncResult-based IDeviceModel
 * interface. Most service properties return a wrapper facade that is built on first read around
 * the matching Core member, or null when Core exposes none; NetworkData and ChildDtmEvents come
 * straight from Core. Initialize must run before any wrapped property is read, because it is what
 * creates the Lazy fields that those properties dereference. Begin/End pairs go through TaskToApm,
 * which turns private Task-returning helpers into operations a caller finishes by passing the
 * returned IAsyncResult to the matching End method.
 */
using System;
using System.Globalization;
using System.IO.Packaging;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Fdt.Frame;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public abstract class DeviceModelFacadeBase : Facade<IDeviceModelAsync>, IDeviceModel
    {
        /// <summary>
        /// One Lazy per wrapped service. Each is null until Initialize assigns it, so reading the
        /// matching property earlier throws a NullReferenceException.
        /// </summary>
        private Lazy<IUserInterfaceConnector> _userInterfaceConnector;
        private Lazy<ICommandFunction> _commandFunction;
        private Lazy<IOnlineOperation> _onlineOperations;
        private Lazy<IDtmMessageConnector> _dtmMessageConnector;
        private Lazy<IInstanceData> _instanceData;
        private Lazy<IProcessData> _processData;
        private Lazy<IProcessImage> _processImage;
        private Lazy<INetworkInfoValidation> _networkInfoValidation;
        private Lazy<IDeviceCustomConfiguration> _deviceCustomConfiguration;
        private Lazy<IInstanceCustomConfiguration> _instanceCustomConfiguration;
        private Lazy<IReporting> _reporting;
        private Lazy<IHardwareInformation> _hardwareInformation;
        private Lazy<IDeviceData> _deviceData;
        private Lazy<IComparison> _comparison;
        private Lazy<IPorts> _ports;
        private Lazy<ChildCommunicationChannel> _childCommunicationChannel;
        private Lazy<ICommunicationController> _communicationController;

        /// <summary>
        /// The value of the static read is discarded. Touching PackUriHelper is enough to run its
        /// static initialization before any pack URI is parsed.
        /// </summary>
        protected DeviceModelFacadeBase(IDeviceModelAsync deviceModel) : base(deviceModel)
        {
            // Activate support for pack URIs, 
            // in case the DTMs icon is stored in resource files.
            var dummy = PackUriHelper.UriSchemePack;
        }

        public IUserInterfaceConnector UserInterfaceConnector => _userInterfaceConnector.Value;

        public ICommandFunction CommandFunction => _commandFunction.Value;

        public IOnlineOperation OnlineOperations => _onlineOperations.Value;

        public IDtmMessageConnector DtmMessageConnector => _dtmMessageConnector.Value;

        /// <summary>
        /// Read from Core on every access without a wrapper or Lazy, so it works even before
        /// Initialize.
        /// </summary>
        public INetworkData NetworkData => Core.NetworkData;

        public IInstanceData InstanceData => _instanceData.Value;

        public IProcessData ProcessData => _processData.Value;

        public IProcessImage ProcessImage => _processImage.Value;

        public INetworkInfoValidation NetworkInfoValidation => _networkInfoValidation.Value;

        public IDeviceCustomConfiguration DeviceCustomConfiguration => _deviceCustomConfiguration.Value;

        public IInstanceCustomConfiguration InstanceCustomConfiguration => _instanceCustomConfiguration.Value;

        public IReporting Reporting => _reporting.Value;

        public IHardwareInformation HardwareInformation => _hardwareInformation.Value;

        public IDeviceData DeviceData => _deviceData.Value;

        public IComparison Comparison => _comparison.Value;

        public IPorts Ports => _ports.Value;

        /// <summary>
        /// Unlike the other services, this value is Core's own object and is not wrapped in a
        /// facade.
        /// </summary>
        public ChildCommunicationChannel ChildCommunicationChannel => _childCommunicationChannel.Value;

        public IChildDtmEvents ChildDtmEvents => Core.ChildDtmEvents;

        public ICommunicationController CommunicationController => _communicationController.Value;

        /// <summary>
        /// Prepares the lazy service wrappers and then hands the call, with the component converted
        /// by ToAsync, to Core.Initialize.
        /// </summary>
        public void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            // Makes threads that have not set their own culture use the caller's culture and UI
            // culture. Work that runs outside the calling thread then formats and localizes text
            // the same way.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture;

            // Each lambda reads the Core member only when the property is first read, not here. A
            // service that Core fills in during Core.Initialize is therefore still picked up.
            // Lazy's default mode runs each factory once, even under concurrent first reads.
            _userInterfaceConnector = new Lazy<IUserInterfaceConnector>(() => CreateIfNotNull(core => new UserInterfaceConnectorFacade(core), Core.UserInterfaceConnector));
            _commandFunction = new Lazy<ICommandFunction>(() => CreateIfNotNull(core => new CommandFunctionFacade(core), Core.CommandFunction));
            _onlineOperations = new Lazy<IOnlineOperation>(() => CreateIfNotNull(core => new OnlineOperationFacade(core), Core.OnlineOperations));
            _dtmMessageConnector = new Lazy<IDtmMessageConnector>(() => CreateIfNotNull(core => new DtmMessageConnectorFacade(core), Core.DtmMessageConnector));
            _instanceData = new Lazy<IInstanceData>(() => CreateIfNotNull(core => new InstanceDataFacade(core), Core.InstanceData));
            _processData = new Lazy<IProcessData>(() => CreateIfNotNull(core => new ProcessDataFacade(core), Core.ProcessData));
            _processImage = new Lazy<IProcessImage>(() => CreateIfNotNull(core => new ProcessImageFacade(core), Core.ProcessImage));
            _networkInfoValidation = new Lazy<INetworkInfoValidation>(() => CreateIfNotNull(core => new NetworkInfoValidationFacade(core), Core.NetworkInfoValidation));
            _deviceCustomConfiguration = new Lazy<IDeviceCustomConfiguration>(() => CreateIfNotNull(core => new DeviceCustomConfigurationFacade(core), Core.DeviceCustomConfiguration));
            _instanceCustomConfiguration = new Lazy<IInstanceCustomConfiguration>(() => CreateIfNotNull(core => new InstanceCustomConfigurationFacade(core), Core.InstanceCustomConfiguration));
            _reporting = new Lazy<IReporting>(() => CreateIfNotNull(core => new ReportingFacade(core), Core.Reporting));
            _hardwareInformation = new Lazy<IHardwareInformation>(() => CreateIfNotNull(core => new HardwareInformationFacade(core), Core.HardwareInformation));
            _deviceData = new Lazy<IDeviceData>(() => CreateIfNotNull(core => new DeviceDataFacade(core), Core.DeviceData));
            _comparison = new Lazy<IComparison>(() => CreateIfNotNull(core => new ComparisonFacade(core), Core.Comparison));
            _ports = new Lazy<IPorts>(() => CreateIfNotNull(core => new PortsFacade(core), Core.Ports));
            // The factory returns the core object unchanged, so this Lazy only caches Core's value
            // and maps null to null.
            _childCommunicationChannel = new Lazy<ChildCommunicationChannel>(() => CreateIfNotNull(core => core.ChildCommunicationChannel, Core.ChildCommunicationChannel));
            _communicationController = new Lazy<ICommunicationController>(() => CreateIfNotNull(core => new CommunicationControllerFacade(core), Core.CommunicationController));

            // Runs after the Lazy fields are assigned, so any property read that Core triggers
            // during its own initialization already finds a field in place.
            Core.Initialize(dtmComponent.ToAsync(), datasetState, newChildTopology, progressCallback);
        }

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(ReleaseAsync, deleteInstance, progress, callback, asyncState);
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        /// <summary>
        /// Unlike the cached properties, Core is asked on every call, and each non-null result gets
        /// a new wrapper. For example, two calls with the same roleId return two distinct facades.
        /// </summary>
        public IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            return CreateIfNotNull(core => new DeviceModelRoleAccessFacade(core), Core.CreateDeviceModelRoleAccess(roleId));
        }

        public IAsyncResult BeginCloseDeviceModelRoleAccess(Guid roleId, AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(CloseDeviceModelRoleAccessAsync, roleId, callback, asyncState);
        }

        public void EndCloseDeviceModelRoleAccess(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            Core.PossibleDeadlockDetected(diagnosticInformation);
        }

        /// <summary>
        /// Keeps null from the core as null instead of building a facade around it. For example, if
        /// Core.Ports is null, the Ports property returns null. The class constraint on TResult is
        /// what allows returning null.
        /// </summary>
        static TResult CreateIfNotNull<TResult, TCore>(Func<TCore, TResult> factory, TCore core) where TResult : class
        {
            if (core == null)
                return null;
            return factory(core);
        }

        /// <summary>
        /// These private adapters give TaskToApm.Begin method groups whose parameter lists match
        /// the values passed at the Begin call sites.
        /// </summary>
        private Task ReleaseAsync(bool deleteInstance, IProgress<ProgressInfo> progress)
        {
            return Core.ReleaseAsync(deleteInstance, progress);
        }

        private Task CloseDeviceModelRoleAccessAsync(Guid roleId)
        {
            return Core.CloseDeviceModelRoleAccessAsync(roleId);
        }
    }
}
