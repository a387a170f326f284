/*
 * Abstract base for an FDT device model that implements IDeviceModel by exposing services, which
 * subclasses plug in through protected Set methods. Initialize stores the component and the
 * current UI culture, then calls the creation hooks in a fixed order: resources, UI adapter,
 * offline dataset, online dataset, communication, parameter exposure, ports and function info.
 * Because of this order, each later hook can use what earlier hooks set up. The offline parameter
 * model is loaded from and saved to the component's dataset one parameter group at a time. Release
 * runs as a scheduled DtmOperation and releases the communication provider when that provider is
 * the current controller.
 */
using System;
using System.Threading;
using System.Globalization;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Dcp;
using Cynorix.Dtm.Functions.FunctionTree;
using Cynorix.Dtm.CommonComponent.Contract;
using System.Diagnostics;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Datatypes;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using SydaRio.DtmManager.Parameter.Model;
using Cynorix.Dtm.CommonComponent.Contract.DeviceModelRoleAccess;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Frame;
using Fdt.Frame.Storage;
using System.Linq.Expressions;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Gateway;
using SydaRio.DtmManager.Globalization;
using SydaRio.Common;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.ParameterExposure;

namespace SydaRio.DtmManager.FdtIntegration
{
    /// <summary>
    /// Service properties whose setter was never called return null to the frame.
    /// </summary>
    public abstract class DeviceModelBase : IDeviceModel
    {
        /// <summary>
        /// Built once in the constructor. AddResourceTranslator registers every translator into it.
        /// </summary>
        private readonly ResourceProvider _resourceProvider;

        protected DeviceModelBase()
        {
            _resourceProvider = new ResourceProvider();
        }

        /// <summary>
        /// Role access handling is left to subclasses; CreateDeviceModelRoleAccess returns null
        /// unless overridden.
        /// </summary>
        public abstract IAsyncResult BeginCloseDeviceModelRoleAccess(Guid roleId, AsyncCallback callback, object asyncState);
        public abstract void EndCloseDeviceModelRoleAccess(IAsyncResult asyncResult);
        /// <summary>
        /// Raised synchronously on every assignment to CurrentCulture, even if the value is
        /// unchanged.
        /// </summary>
        public event EventHandler CurrentCultureChanged;

        #region IDeviceModel methods
        /// <summary>
        /// CurrentCulture is set before CreateResources, so translators added there pick up the
        /// culture. The UI adapter and offline dataset exist before the online dataset and the
        /// communication objects are created.
        /// </summary>
        public void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            DtmComponent = dtmComponent;
            // Goes through the property setter, so CurrentCultureChanged is raised here as well.
            CurrentCulture = Thread.CurrentThread.CurrentUICulture;
            CreateResources();
            CreateUiAdapter();
            // Also records DatasetState. The offline model is created here only for a new dataset,
            // or on load when no model was set yet.
            InitializeOfflineDataset(dtmComponent, datasetState, newChildTopology);
            CreateOnlineDataset();
            CreateCommunicationObjects();
            CreateParameterExposureObjects();
            CreatePorts();
            // Runs last. RefreshFunctions calls the same hook again later.
            InitializeFunctionInfo();
        }

        /// <summary>
        /// Wraps Release in a DtmOperation and starts it on the component's scheduler with the
        /// OnlyIfRunningOperationHasSameGroup execution type. The operation is returned as the
        /// IAsyncResult that EndRelease expects.
        /// </summary>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            DtmOperation operation = new DtmOperation("Release", (context, token) => Release(deleteInstance), callback);
            DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.OnlyIfRunningOperationHasSameGroup);
            return operation;
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            DtmOperation operation = asyncResult as DtmOperation;
            // A null value, or any IAsyncResult not created by BeginRelease, fails the cast and
            // gets an ArgumentException.
            if (asyncResult == null || operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            // Waits for the scheduled Release to finish before returning.
            operation.Wait();
        }

        /// <summary>
        /// By default no role access is offered.
        /// </summary>
        public virtual IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            return null;
        }

        /// <summary>
        /// By default deadlock reports are ignored.
        /// </summary>
        public virtual void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
        #endregion


        #region IDeviceModel properties
        /// <summary>
        /// Exposes the adapter given to SetUserInterfaceAdapter through the frame's connector
        /// interface.
        /// </summary>
        public Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceConnector UserInterfaceConnector
        {
            get { return UserInterfaceAdapter; }
        }

        public ICommandFunction CommandFunction
        {
            get
            {
                return _commandFunction;
            }
        }

        public IOnlineOperation OnlineOperations
        {
            get
            {
                return _onlineOperations;
            }
        }

        /// <summary>
        /// Always null. The property is not virtual, so this base never offers a message connector
        /// through it.
        /// </summary>
        public IDtmMessageConnector DtmMessageConnector
        {
            get { return null; }
        }

        public INetworkData NetworkData
        {
            get
            {
                return _networkData;
            }
        }

        public IInstanceData InstanceData
        {
            get
            {
                return _instanceData;
            }
        }

        public IProcessData ProcessData
        {
            get
            {
                return _processData;
            }
        }

        public IProcessImage ProcessImage
        {
            get
            {
                return _processImage;
            }
        }

        public INetworkInfoValidation NetworkInfoValidation
        {
            get
            {
                return _networkInfoValidation;
            }
        }

        public IReporting Reporting
        {
            get
            {
                return _reporting;
            }
        }

        public IHardwareInformation HardwareInformation
        {
            get
            {
                return _hardwareInformation;
            }
        }

        public IDeviceData DeviceData
        {
            get
            {
                return _deviceData;
            }
        }

        public IComparison Comparison
        {
            get
            {
                return _comparison;
            }
        }

        public IPorts Ports
        {
            get
            {
                return _ports;
            }
        }

        public ChildCommunicationChannel ChildCommunicationChannel
        {
            get
            {
                return _childCommunicationChannel;
            }
        }

        public IChildDtmEvents ChildDtmEvents
        {
            get
            {
                return _childDtmEvents;
            }
        }

        /// <summary>
        /// Holds whichever of the communication handler or provider was set last.
        /// </summary>
        public ICommunicationController CommunicationController
        {
            get
            {
                return _communicationController;
            }
        }

        public Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get
            {
                return _deviceCustomConfiguration;
            }
        }

        public Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get
            {
                return _instanceCustomConfiguration;
            }
        }
        #endregion


        #region Protected members
        /// <summary>
        /// Each Set method only stores the reference, so a property read before its setter ran
        /// returns null.
        /// </summary>
        protected void SetChildDtmEvents(IChildDtmEvents childDtmEvents)
        {
            _childDtmEvents = childDtmEvents;
        }

        protected void SetChildCommunicationChannel(ChildCommunicationChannel childCommunicationChannel)
        {
            _childCommunicationChannel = childCommunicationChannel;
        }

        protected void SetOnlineOperations(IOnlineOperation onlineOperation)
        {
            _onlineOperations = onlineOperation;
        }

        protected void SetCommandFunction(ICommandFunction commandFunction)
        {
            _commandFunction = commandFunction;
        }

        protected void SetProcessImage(IProcessImage processImage)
        {
            _processImage = processImage;
        }

        protected void SetProcessData(IProcessData processData)
        {
            _processData = processData;
        }

        protected void SetInstanceData(IInstanceData instanceData)
        {
            _instanceData = instanceData;
        }

        protected void SetNetworkData(INetworkData networkData)
        {
            _networkData = networkData;
        }

        protected void SetComparison(IComparison comparison)
        {
            _comparison = comparison;
        }

        protected void SetDeviceData(IDeviceData deviceData)
        {
            _deviceData = deviceData;
        }

        protected void SetHardwareInformation(IHardwareInformation hardwareInformation)
        {
            _hardwareInformation = hardwareInformation;
        }

        protected void SetReporting(IReporting reporting)
        {
            _reporting = reporting;
        }

        protected void SetNetworkInfoValidation(INetworkInfoValidation networlInfoValidation)
        {
            _networkInfoValidation = networlInfoValidation;
        }

        protected void SetOfflineDataset(OfflineParameterModel offlineDataset)
        {
            OfflineDataset = offlineDataset;
        }

        protected void SetOnlineDataset(OnlineParameterModel onlineDataset)
        {
            OnlineDataset = onlineDataset;
        }

        protected void SetBusMappingModel(BusMappingModelBase busMappingModel)
        {
            BusMappingModel = busMappingModel;
        }

        protected void SetProtocolMapping(ProtocolMappingBase protocolMapping)
        {
            ProtocolMapping = protocolMapping;
        }

        /// <summary>
        /// Handler and provider share _communicationController. Setting one replaces the other as
        /// CommunicationController, while both typed properties keep their own values.
        /// </summary>
        protected void SetCommunicationHandler(CommunicationHandlerBase communicationHandler)
        {
            CommunicationHandler = communicationHandler;
            _communicationController = communicationHandler;
        }

        /// <summary>
        /// Release acts only while the controller is a CommunicationProviderBase, so calling
        /// SetCommunicationHandler after this makes Release skip the provider.
        /// </summary>
        protected void SetCommunicationProvider(CommunicationProviderBase communicationProvider)
        {
            CommunicationProvider = communicationProvider;
            _communicationController = communicationProvider;
        }

        protected void SetUserInterfaceAdapter(UserInterfaceConnectorBase userInterfaceAdapter)
        {
            UserInterfaceAdapter = userInterfaceAdapter;
        }

        protected void SetPorts(IPorts ports)
        {
            _ports = ports;
        }

        protected void SetDeviceCustomConfiguration(Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration deviceCustomConfiguration)
        {
            _deviceCustomConfiguration = deviceCustomConfiguration;
        }

        protected void SetInstanceCustomConfiguration(Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration instanceCustomConfiguration)
        {
            _instanceCustomConfiguration = instanceCustomConfiguration;
        }

        /// <summary>
        /// The base step releases only the communication provider; overrides that do not call base
        /// lose this step.
        /// </summary>
        protected virtual void Release(bool deleteInstance)
        {
            CommunicationProviderBase communicationProvider = this._communicationController as CommunicationProviderBase;

            if (communicationProvider != null)
            {
                communicationProvider.Release();
            }
        }

        #region Common
        /// <summary>
        /// Set only by Initialize, so any member that reads Dataset or RuntimeInformation through
        /// it needs Initialize to have run.
        /// </summary>
        public IDtmComponent DtmComponent { get; private set; }

        /// <summary>
        /// Records the state Initialize was given, before any dataset work starts.
        /// </summary>
        public DatasetState DatasetState { get; private set; }

        public BusMappingModelBase BusMappingModel { get; private set; }

        public ProtocolMappingBase ProtocolMapping { get; private set; }

        public OfflineParameterModel OfflineDataset { get; private set; }

        public OnlineParameterModel OnlineDataset { get; private set; }

        public CommunicationHandlerBase CommunicationHandler { get; private set; }

        public CommunicationProviderBase CommunicationProvider { get; private set; }

        public UserInterfaceConnectorBase UserInterfaceAdapter { get; private set; }
        #endregion


        #region Globalization
        public IResourceProvider ResourceProvider
        {
            get
            {
                return _resourceProvider;
            }
        }

        /// <summary>
        /// The setter raises CurrentCultureChanged on every assignment, null included. Translators
        /// registered earlier keep the culture they got in AddResourceTranslator.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get
            {
                return _currentCulture;
            }
            set
            {
                _currentCulture = value;
                InvokeCurrentCultureChanged();
            }
        }
        #endregion


        /// <summary>
        /// Reads through DtmComponent, so it needs Initialize to have run first.
        /// </summary>
        public Guid DtmSystemTag
        {
            get
            {
                return DtmComponent.RuntimeInformation.DtmSystemTag;
            }
        }

        /// <summary>
        /// Lock object created on first read and returned on every later read.
        /// </summary>
        public object UiMessageCancelSyncObj
        {
            get
            {
                if (_uiMessageCancelSyncObj == null)
                {
                    _uiMessageCancelSyncObj = new object();
                }

                return _uiMessageCancelSyncObj;
            }
        }

        /// <summary>
        /// Opens and closes its own transaction around the save.
        /// </summary>
        public void SaveOfflineDatasetWithTransaction()
        {
            SaveOfflineDataset(true);
        }

        /// <summary>
        /// For callers that already hold an open transaction, such as the new-dataset path of
        /// InitializeOfflineDataset.
        /// </summary>
        public void SaveOfflineDatasetWithoutTransaction()
        {
            SaveOfflineDataset(false);
        }

        /// <summary>
        /// Calls InitializeFunctionInfo again, so overrides of that hook must tolerate repeated
        /// calls.
        /// </summary>
        public void RefreshFunctions()
        {
            InitializeFunctionInfo();
        }

        /// <summary>
        /// Uses CurrentCulture when it is set, and otherwise falls back to the provider's overload
        /// without a culture.
        /// </summary>
        public string TranslateToken(ResourceToken token)
        {
            return CurrentCulture == null ? ResourceProvider.TranslateToken(token) : ResourceProvider.TranslateToken(token, CurrentCulture);
        }
        #endregion


        #region Private members
        private IChildDtmEvents _childDtmEvents;
        private ICommunicationController _communicationController;
        private ChildCommunicationChannel _childCommunicationChannel;
        private IOnlineOperation _onlineOperations;
        private ICommandFunction _commandFunction;
        private IProcessImage _processImage;
        private IProcessData _processData;
        private IInstanceData _instanceData;
        private INetworkData _networkData;
        private IComparison _comparison;
        private IDeviceData _deviceData;
        private IHardwareInformation _hardwareInformation;
        private IReporting _reporting;
        private INetworkInfoValidation _networkInfoValidation;
        private IPorts _ports;
        private Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration _deviceCustomConfiguration;
        private Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration _instanceCustomConfiguration;
        private CultureInfo _currentCulture;
        private object _uiMessageCancelSyncObj;

        /// <summary>
        /// Chooses the work by state. CreateNew builds the model and writes it to a new dataset.
        /// AlreadyExists loads the model. AlreadyExistsAndWillBeConverted loads it and then passes
        /// the new child topology to MapChildren. Any other state touches no dataset, though
        /// DatasetState is still recorded.
        /// </summary>
        private void InitializeOfflineDataset(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology)
        {
            DatasetState = datasetState;

            if (datasetState == DatasetState.CreateNew)
            {
                CreateOfflineDataset();

                // The configuration of the active device type supplies the format id that is
                // stamped on the new dataset.
                ITypeConfiguration typeConfiguration = dtmComponent.RuntimeInformation.GetDeviceType(dtmComponent.RuntimeInformation.ActiveDeviceType);

                try
                {
                    dtmComponent.Dataset.StartTransaction();
                    // The format id is set inside the same transaction as the first save.
                    dtmComponent.Dataset.FormatId = typeConfiguration.DatasetFormatId.Value;
                    // Uses the variant without a transaction because this method already opened
                    // one.
                    SaveOfflineDatasetWithoutTransaction();
                }
                finally
                {
                    // Runs in finally, so the transaction is closed with true even when reading
                    // the format id or saving throws.
                    dtmComponent.Dataset.CloseTransaction(true);
                }
            }
            else if (datasetState == DatasetState.AlreadyExists)
            {
                LoadOfflineDataset();
            }
            else if (datasetState == DatasetState.AlreadyExistsAndWillBeConverted)
            {
                LoadOfflineDataset();
                MapChildren(newChildTopology);
            }
        }

        /// <summary>
        /// Creates the model on demand when no subclass has set one yet. Each parameter group then
        /// reads its own values from the component's dataset.
        /// </summary>
        protected virtual void LoadOfflineDataset()
        {
            if (OfflineDataset == null)
            {
                CreateOfflineDataset();
            }

            // If CreateOfflineDataset still leaves no model, loading does nothing.
            if (OfflineDataset == null)
            {
                return;
            }

            IDataset dataset = DtmComponent.Dataset;

            foreach (var parameterGroup in OfflineDataset.GetAllGroups())
            {
                parameterGroup.Load(dataset);
            }
        }

        /// <summary>
        /// By default topology changes are ignored.
        /// </summary>
        protected virtual void MapChildren(FdtList<ChangedTopologyNodes> newChildTopology)
        {
        }

        /// <summary>
        /// Writes every parameter group to the dataset, optionally inside one transaction. With no
        /// model it returns before touching the dataset. With openTransaction false, the caller
        /// owns the transaction.
        /// </summary>
        protected virtual void SaveOfflineDataset(bool openTransaction)
        {
            if (OfflineDataset == null)
            {
                return;
            }

            IDataset dataset = DtmComponent.Dataset;

            try
            {
                if (openTransaction)
                {
                    dataset.StartTransaction();
                }

                foreach (var parameterGroup in OfflineDataset.GetAllGroups())
                {
                    parameterGroup.Save(dataset);
                }
            }
            finally
            {
                // Closes only a transaction that this call opened.
                if (openTransaction)
                {
                    dataset.CloseTransaction(true);
                }
            }
        }

        /// <summary>
        /// The backing properties have private setters, so implementations make their objects
        /// visible through the protected Set methods.
        /// </summary>
        protected abstract void CreateCommunicationObjects();
        protected abstract void CreateOfflineDataset();
        protected abstract void CreateOnlineDataset();
        protected abstract void CreateUiAdapter();
        protected abstract void CreateParameterExposureObjects();
        protected abstract void CreatePorts();
        /// <summary>
        /// Optional first hook. CurrentCulture is already set when it runs, so
        /// AddResourceTranslator can be used here.
        /// </summary>
        protected virtual void CreateResources()
        {
        }

        /// <summary>
        /// The translator gets the culture in effect at registration; later culture changes are not
        /// passed to it here.
        /// </summary>
        protected void AddResourceTranslator(IResourceTranslator resourceTranslator)
        {
            resourceTranslator.CurrentCulture = CurrentCulture;
            _resourceProvider.RegisterTranslator(resourceTranslator);
        }

        /// <summary>
        /// By default does nothing. Called at the end of Initialize and again by RefreshFunctions.
        /// </summary>
        protected virtual void InitializeFunctionInfo()
        {
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a call on null.
        /// </summary>
        private void InvokeCurrentCultureChanged()
        {
            EventHandler handler = CurrentCultureChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #endregion
    }
}
