/*
 * Abstract base for a device model whose parts are built during Initialize in a fixed order:
 * culture and resources, UI adapter, messaging connector, offline dataset, online dataset, I/O
 * configuration, communication, parameter exposure, ports, command functions, function info and a
 * final custom hook. Derived classes build each part in the Create hooks and hand it back through
 * the protected Set methods, which fill the fields behind the public properties. The offline
 * dataset is either created and saved, or loaded group by group from the component's dataset,
 * depending on the dataset state. Release runs as a DTM operation on the component's operation
 * controller, and EndRelease waits on it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Fdt;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Fdt.Frame;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Gateway;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.ParameterExposure.AuditTrail;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.FdtIntegration
{
    public abstract class DeviceModelBase : IDeviceModel
    {
        /// <summary>
        /// One provider per instance. InitializeResources registers the standard-library translator
        /// first, then derived classes add theirs through AddResourceTranslator.
        /// </summary>
        private readonly ResourceProvider _resourceProvider = new ResourceProvider();
        /// <summary>
        /// Filled by AddSupportedAuditTrailFunction and searched in insertion order by
        /// GetAuditTrailFunction. Entries with a repeated id are kept, and the first one added is
        /// the one found.
        /// </summary>
        private readonly IList<AuditTrailFunction> _supportedAuditTrailFunctions = new List<AuditTrailFunction>();

        private IReporting _reporting;
        private IPorts _ports;
        /// <summary>
        /// Created on the first read of UiMessageCancelSyncObj, and that same object is returned
        /// after that.
        /// </summary>
        private object _uiMessageCancelSyncObj;
        /// <summary>
        /// Null until Initialize copies the thread's UI culture into it. While null, TranslateToken
        /// uses the provider's overload that takes no culture.
        /// </summary>
        private CultureInfo _currentCulture;
        private IInstanceData _instanceData;
        private IComparison _comparison;
        private IDeviceData _deviceData;
        private IInstanceCustomConfiguration _instanceCustomConfig;
        private IDeviceCustomConfiguration _deviceCustomConfig;
        private IChildDtmEvents _childDtmEvents;
        private ICommunicationController _communicationController;
        private ChildCommunicationChannel _childCommunicationChannel;
        private IOnlineOperation _onlineOperations;
        private IHardwareInformation _hardwareInformation;
        private SupportedAuditTrail _supportedAuditTrail;
        private FunctionInfo _functionInfo;
        private ICommandFunction _commandFunction;
        private INetworkData _networkData;
        private INetworkInfoValidation _networkInfoValidation;
        private IProcessImage _processImage;
        private IProcessData _processData;

        #region Abstract methods called during initialization
        /// <summary>
        /// Initialize calls these hooks in its own order, which differs from the order listed here.
        /// CreateOfflineDataset is also called by LoadOfflineDataset when no offline dataset has
        /// been set yet.
        /// </summary>
        protected abstract void CreatePorts();
        protected abstract void CreateUiAdapter();
        protected abstract void CreateOfflineDataset();
        protected abstract void CreateOnlineDataset();
        protected abstract void CreateParameterExposureObjects();
        protected abstract void CreateCommunicationObjects();
        protected abstract void CreateCommandFunctions();
        #endregion

        #region IDeviceModel Members
        /// <summary>
        /// Set at the very start of Initialize and null before that.
        /// </summary>
        public IDtmComponent DtmComponent { get; private set; }
        /// <summary>
        /// Reads through DtmComponent, so it throws NullReferenceException if read before
        /// Initialize has stored the component.
        /// </summary>
        public Guid DtmSystemTag
        {
            get { return DtmComponent.RuntimeInformation.DtmSystemTag; }
        }

        /// <summary>
        /// Holds the state Initialize received, which decided whether the offline dataset was
        /// created and saved, loaded, or reloaded with child remapping.
        /// </summary>
        public DatasetState DatasetState { get; private set; }

        #region Reporting
        /// <summary>
        /// Reporting stays null unless a derived class calls this, because nothing in this base
        /// calls it.
        /// </summary>
        protected void SetReporting(IReporting reporting)
        {
            _reporting = reporting;
        }

        public IReporting Reporting
        {
            get { return _reporting; }
        }
        #endregion

        #region Ports
        /// <summary>
        /// Ports stays null unless the derived CreatePorts, or other derived code, calls this.
        /// </summary>
        protected void SetPorts(IPorts ports)
        {
            _ports = ports;
        }

        public IPorts Ports
        {
            get { return _ports; }
        }
        #endregion
        #endregion

        #region IService Members
        /// <summary>
        /// DtmComponent and DatasetState are stored first because later steps read the component:
        /// loading the offline dataset and SetFunctionInfo both use it. Each derived hook runs
        /// after the steps above it, so moving a step changes which parts already exist when a
        /// later hook runs.
        /// </summary>
        public void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            DtmComponent = dtmComponent;
            DatasetState = datasetState;

            // Assigning CurrentCulture raises CurrentCultureChanged. It must happen before
            // InitializeResources, because AddResourceTranslator copies CurrentCulture into each
            // translator it registers.
            CurrentCulture = Thread.CurrentThread.CurrentUICulture;

            InitializeResources();

            //Create customized user interface adapter
            CreateUiAdapter();

            // Empty by default. An override that calls SetDtmMessageConnector supplies
            // DtmMessageConnector, which otherwise stays null.
            CreateDtmMessagingConnector();

            //Create customized offline dataset
            InitializeOfflineDataset(dtmComponent, datasetState, newChildTopology);

            //Create customized online dataset
            InitializeOnlineDataset();

            // Empty by default and called only after both the offline and online datasets have
            // been built.
            CreateIOConfigObjects();

            //Create customized communication objects
            CreateCommunicationObjects();

            //Create customized parameter exposure objects like enabler, executer or changer
            CreateParameterExposureObjects();

            //Create customized ports
            CreatePorts();

            CreateCommandFunctions();

            // Runs after CreateCommandFunctions. An override that calls SetFunctionInfo pushes its
            // function list into DtmComponent.Functions at this point.
            InitializeFunctionInfo();

            // The last step, so an override can use every part created above it.
            CustomInitialize();
        }

        /// <summary>
        /// Wraps Release(deleteInstance) in a DtmOperation named "Release" and starts it as a
        /// manual operation on the component's controller. It returns that operation as the
        /// IAsyncResult, so EndRelease can cast it back.
        /// </summary>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation("Release",
                (context, token) =>
                    {
                        Release(deleteInstance);
                    },
                callback);

            DtmComponent.DtmOperation.Start(operation, DtmOperationExecutionType.ManualOperation);
            return operation;
        }

        /// <summary>
        /// Accepts only the DtmOperation returned by BeginRelease. A null or other IAsyncResult
        /// throws ArgumentException, otherwise the method waits on the operation.
        /// </summary>
        public void EndRelease(IAsyncResult asyncResult)
        {
            var operation = asyncResult as DtmOperation;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Wait();
        }
        #endregion

        #region IDeviceModel2 Members
        /// <summary>
        /// Default returns null for every role id. Override it to supply role-specific access.
        /// </summary>
        public virtual IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            return null;
        }

        /// <summary>
        /// Empty by default. Override it to react to the diagnostic information passed in.
        /// </summary>
        public virtual void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
        }
        #endregion

        #region IDeviceModelMessage implementation
        /// <summary>
        /// Both connector properties return the adapters stored by SetDtmMessageConnector and
        /// SetUserInterfaceAdapter, and they are null until a derived class calls those setters.
        /// </summary>
        public IDtmMessageConnector DtmMessageConnector
        {
            get { return DtmMessagingAdapter; }
        }

        public IUserInterfaceConnector UserInterfaceConnector
        {
            get { return UserInterfaceAdapter; }
        }

        public UserInterfaceConnectorBase UserInterfaceAdapter { get; private set; }
        public DtmMessageConnectorBase DtmMessagingAdapter { get; private set; }

        public object UiMessageCancelSyncObj
        {
            get { return _uiMessageCancelSyncObj ?? (_uiMessageCancelSyncObj = new object()); }
        }

        protected void SetDtmMessageConnector(DtmMessageConnectorBase dtmMessageConnector)
        {
            DtmMessagingAdapter = dtmMessageConnector;
        }

        protected void SetUserInterfaceAdapter(UserInterfaceConnectorBase userInterfaceAdapter)
        {
            UserInterfaceAdapter = userInterfaceAdapter;
        }

        protected virtual void CreateDtmMessagingConnector()
        {
            
        }
        #endregion

        #region internalization support
        /// <summary>
        /// Raised on every assignment to CurrentCulture, even when the new value equals the old
        /// one, because the setter does not compare the two.
        /// </summary>
        public event EventHandler CurrentCultureChanged;

        /// <summary>
        /// Empty hook called by InitializeResources after the standard translator has been
        /// registered. Overrides add their own translators through AddResourceTranslator.
        /// </summary>
        protected virtual void CreateResources()
        {
        }

        /// <summary>
        /// Copies the culture current at registration time into the translator. The CurrentCulture
        /// setter only raises CurrentCultureChanged and does not touch translators that are already
        /// registered.
        /// </summary>
        protected void AddResourceTranslator(IResourceTranslator resourceTranslator)
        {
            resourceTranslator.CurrentCulture = CurrentCulture;
            _resourceProvider.RegisterTranslator(resourceTranslator);
        }

        public IResourceProvider ResourceProvider
        {
            get { return _resourceProvider; }
        }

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

        /// <summary>
        /// Before Initialize sets a culture, for example, the token is translated with the
        /// culture-less overload. After that it is translated for CurrentCulture.
        /// </summary>
        public string TranslateToken(ResourceToken token)
        {
            if (CurrentCulture == null)
            {
                return ResourceProvider.TranslateToken(token);
            }

            return ResourceProvider.TranslateToken(token, CurrentCulture);
        }

        /// <summary>
        /// The standard-library translator is registered before CreateResources runs, so every
        /// derived translator is registered after it.
        /// </summary>
        private void InitializeResources()
        {
            //Default resource file for dtmMANAGER standard library
            var textResourceTranslator = new ResXResourceTranslator("dtmMANAGER3_Standard_Library", typeof(TextResources));
            AddResourceTranslator(textResourceTranslator);

            //Create customized resource files
            CreateResources();
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot leave a null reference to invoke.
        /// </summary>
        private void InvokeCurrentCultureChanged()
        {
            var handler = CurrentCultureChanged;
            if (handler != null)
            {
                handler.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region Datasets
        public IInstanceData InstanceData
        {
            get { return _instanceData; }
        }

        public IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get { return _deviceCustomConfig; }
        }

        public IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get { return _instanceCustomConfig; }
        }

        public IDeviceData DeviceData
        {
            get { return _deviceData; }
        }

        public IComparison Comparison
        {
            get { return _comparison; }
        }

        /// <summary>
        /// These dataset setters only store references; nothing here loads, saves or checks what is
        /// passed in.
        /// </summary>
        protected void SetInstanceData(IInstanceData instanceData)
        {
            this._instanceData = instanceData;
        }

        protected void SetComparison(IComparison comparison)
        {
            this._comparison = comparison;
        }
        protected void SetDeviceData(IDeviceData deviceData)
        {
            this._deviceData = deviceData;
        }

        protected void SetOfflineDataset(OfflineParameterModel offlineDataset)
        {
            OfflineDataset = offlineDataset;
        }

        protected void SetInstanceCustomConfiguration(IInstanceCustomConfiguration instanceCustomConfiguration)
        {
            _instanceCustomConfig = instanceCustomConfiguration;
        }

        protected void SetDeviceCustomConfiguration(IDeviceCustomConfiguration deviceCustomConfiguration)
        {
            _deviceCustomConfig = deviceCustomConfiguration;
        }

        protected void SetOnlineDataset(OnlineParameterModel onlineDataset)
        {
            OnlineDataset = onlineDataset;
        }

        /// <summary>
        /// Creates the offline dataset on demand if none was set, and returns without doing
        /// anything if CreateOfflineDataset still leaves it null. Each parameter group then loads
        /// its values from DtmComponent.Dataset.
        /// </summary>
        protected virtual void LoadOfflineDataset()
        {
            if (OfflineDataset == null)
            {
                CreateOfflineDataset();
            }
            if (OfflineDataset == null)
            {
                return;
            }

            // Rules are turned off while the groups load. Afterwards they are switched back on
            // with Enable alone, not with the Enable and ExecuteAll used on the new-instance path.
            OfflineDataset.EnableRules(EnableRulesFlags.Disable);
            IDataset dataset = DtmComponent.Dataset;
            foreach (IParameterGroup group in OfflineDataset.GetAllGroups())
            {
                group.Load(dataset);
            }
            OfflineDataset.EnableRules(EnableRulesFlags.Enable);
        }

        /// <summary>
        /// Writes every parameter group of the offline dataset into DtmComponent.Dataset, and does
        /// nothing if there is no offline dataset. With openTransaction false, the caller handles
        /// the transaction, as InitializeOfflineDataset does by opening one around its call.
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
                foreach (IParameterGroup group in OfflineDataset.GetAllGroups())
                {
                    group.Save(dataset);
                }
            }
            finally
            {
                if (openTransaction)
                {
                    dataset.CloseTransaction(true);
                }
            }
        }

        public OfflineParameterModel OfflineDataset { get; private set; }
        public OnlineParameterModel OnlineDataset { get; private set; }

        /// <summary>
        /// Public entry point that saves inside its own transaction.
        /// </summary>
        public void SaveOfflineDatasetWithTransaction()
        {
            SaveOfflineDataset(true);
        }

        /// <summary>
        /// Public entry point that saves without opening a transaction, for callers already inside
        /// one.
        /// </summary>
        public void SaveOfflineDatasetWithoutTransaction()
        {
            SaveOfflineDataset(false);
        }

        /// <summary>
        /// Runs on every Initialize, whatever the dataset state, so the online dataset is always
        /// rebuilt from the derived CreateOnlineDataset. A null result is tolerated.
        /// </summary>
        private void InitializeOnlineDataset()
        {
            CreateOnlineDataset();
            if (OnlineDataset != null)
            {
                OnlineDataset.EnableRules(EnableRulesFlags.Enable | EnableRulesFlags.ExecuteAll);
            }
        }

        /// <summary>
        /// Chooses a path from datasetState. NewInstance and FormatChanged create a fresh offline
        /// dataset and save its defaults. Loaded reads the dataset back. Reloaded reads it back and
        /// then remaps children from newChildTopology. Any other state leaves the offline dataset
        /// unset until something calls LoadOfflineDataset.
        /// </summary>
        private void InitializeOfflineDataset(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology)
        {
            if (datasetState == DatasetState.NewInstance || datasetState == DatasetState.FormatChanged)
            {
                //In case of a new instance, create default parameter values
                CreateOfflineDataset();
                // Rules are enabled with ExecuteAll before the save below, so the values saved are
                // those present after this call.
                if (OfflineDataset != null)
                {
                    OfflineDataset.EnableRules(EnableRulesFlags.Enable | EnableRulesFlags.ExecuteAll);
                }

                // The device type is looked up before the transaction opens. Its DatasetFormatId
                // is written as the dataset's format id below.
                ITypeConfiguration deviceType = dtmComponent.RuntimeInformation.GetDeviceType(dtmComponent.RuntimeInformation.ActiveDeviceType);

                try
                {
                    // The finally block closes this transaction on every path, including when
                    // removing the old entry, setting the format id or saving throws.
                    dtmComponent.Dataset.StartTransaction();
                    if (datasetState == DatasetState.FormatChanged)
                    {
                        //In case of FormatChanged, remove data-entry, because old DTM does not support the DeviceData-Interface
                        dtmComponent.Dataset.InstanceData.Remove("data_of_1.2.x_DTM");
                    }
                    // The format id is set inside the same transaction as the default values,
                    // before they are saved.
                    dtmComponent.Dataset.FormatId = deviceType.DatasetFormatId.Value;
                    //Save default parameter values
                    SaveOfflineDatasetWithoutTransaction();
                }
                finally
                {
                    dtmComponent.Dataset.CloseTransaction(true);
                }
            }
            else if (datasetState == DatasetState.Loaded)
            {
                LoadOfflineDataset();
            }
            else if (datasetState == DatasetState.Reloaded)
            {
                // Reloaded differs from Loaded only by this call to MapChildren, which is empty by
                // default.
                LoadOfflineDataset();

                //The children are mapped again.
                MapChildren(newChildTopology);
            }
        }
        #endregion

        #region IDeviceModel2
        public IOnlineOperation OnlineOperations
        {
            get { return _onlineOperations; }
        }

        public IHardwareInformation HardwareInformation
        {
            get { return _hardwareInformation; }
        }

        public ChildCommunicationChannel ChildCommunicationChannel
        {
            get { return _childCommunicationChannel; }
        }

        public IChildDtmEvents ChildDtmEvents
        {
            get { return _childDtmEvents; }
        }

        public ICommunicationController CommunicationController
        {
            get
            {
                return _communicationController;
            }
        }

        /// <summary>
        /// These communication setters only store references. None of them creates, connects or
        /// releases anything.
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

        protected void SetHardwareInformation(IHardwareInformation hardwareInformation)
        {
            _hardwareInformation = hardwareInformation;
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
        /// Stores the handler both as CommunicationHandler and as the controller. A later
        /// SetCommunicationController replaces only the controller, and CommunicationHandler keeps
        /// pointing at the handler.
        /// </summary>
        protected void SetCommunicationHandler(CommunicationHandlerBase communicationHandler)
        {
            CommunicationHandler = communicationHandler;
            _communicationController = communicationHandler;
        }

        protected void SetCommunicationController(ICommunicationController communicationController)
        {
            // Release acts on this controller field, not on CommunicationHandler or
            // CommunicationProvider.
            _communicationController = communicationController;
        }

        /// <summary>
        /// Stored separately from the controller. Release does not read this property.
        /// </summary>
        protected void SetCommunicationProvider(ICommunicationProvider communicationProvider)
        {
            CommunicationProvider = communicationProvider;
        }

        public BusMappingModelBase BusMappingModel { get; private set; }
        public ProtocolMappingBase ProtocolMapping { get; private set; }
        public CommunicationHandlerBase CommunicationHandler { get; private set; }
        public ICommunicationProvider CommunicationProvider { get; private set; }
        #endregion

        #region IAuditTrailManager
        /// <summary>
        /// True only when the value set by SetSupportedAuditTrail is Supported. Before any call to
        /// it, the field holds the enum's default value.
        /// </summary>
        public bool IsSupportedAuditTrail()
        {
            return _supportedAuditTrail == SupportedAuditTrail.Supported;
        }

        protected void SetSupportedAuditTrail(SupportedAuditTrail supportedAuditTrail)
        {
            _supportedAuditTrail = supportedAuditTrail;
        }

        /// <summary>
        /// Appends without checking whether the function id is already present.
        /// </summary>
        protected void AddSupportedAuditTrailFunction(int functionId, bool isOnlineNotification)
        {
            var auditTrailFunction = new AuditTrailFunction(functionId, isOnlineNotification);
            _supportedAuditTrailFunctions.Add(auditTrailFunction);
        }

        /// <summary>
        /// Searches in insertion order and returns the first function with a matching id, or null
        /// when none matches.
        /// </summary>
        public AuditTrailFunction GetAuditTrailFunction(int functionId)
        {
            foreach (AuditTrailFunction auditTrailFunction in _supportedAuditTrailFunctions)
            {
                if (auditTrailFunction.FunctionId == functionId)
                {
                    return auditTrailFunction;
                }
            }
            return null;
        }
        #endregion

        #region IFunctionInfo
        public FunctionInfo Functions
        {
            get
            {
                return _functionInfo;
            }
        }

        public ICommandFunction CommandFunction
        {
            get
            {
                return _commandFunction;
            }
        }

        /// <summary>
        /// Stores the info and registers it at once with DtmComponent.Functions. Because of that it
        /// needs the component from Initialize, and calling it earlier throws
        /// NullReferenceException.
        /// </summary>
        protected void SetFunctionInfo(FunctionInfo functionInfo)
        {
            _functionInfo = functionInfo;

            DtmComponent.Functions.SetFunctions(_functionInfo);
        }

        protected void SetCommandFunction(ICommandFunction commandFunction)
        {
            _commandFunction = commandFunction;
        }

        /// <summary>
        /// Is called during the device instance initialization. The initial create of the
        /// functions is done here.
        /// </summary>
        protected virtual void InitializeFunctionInfo()
        {
        }

        /// <summary>
        /// Runs InitializeFunctionInfo again on demand. An override may therefore run several
        /// times, and each run that reaches SetFunctionInfo registers the list with the component
        /// again.
        /// </summary>
        public void RefreshFunctions()
        {
            InitializeFunctionInfo();
        }
        #endregion

        #region IExecutableFunctions
        /// <summary>
        /// Walks Functions.FunctionItems and returns the first ExecutableFunction whose FunctionId
        /// matches, or null. If no FunctionInfo was ever set, reading FunctionItems from the null
        /// Functions throws NullReferenceException.
        /// </summary>
        public ExecutableFunction GetExecutableFunction(int functionId)
        {
            foreach (FunctionItem functionItem in Functions.FunctionItems)
            {
                if (functionItem is ExecutableFunction)
                {
                    var executableFunction = functionItem as ExecutableFunction;
                    if (functionId == executableFunction.FunctionId)
                    {
                        return executableFunction;
                    }
                }
            }
            return null;
        }
        #endregion

        #region INetworkData
        public INetworkData NetworkData
        {
            get { return _networkData; }
        }
        #endregion

        #region INetworkInfoValidation
        public INetworkInfoValidation NetworkInfoValidation
        {
            get { return _networkInfoValidation; }
        }
        #endregion
        #region IProcessData

        public IProcessData ProcessData
        {
            get { return _processData; }
        }
        #endregion

        #region IProcessImage
        /// <summary>
        /// An override can use this hook to hand objects to SetProcessImage and SetProcessData;
        /// otherwise ProcessImage and ProcessData stay null.
        /// </summary>
        protected virtual void CreateIOConfigObjects()
        {
        }

        public IProcessImage ProcessImage
        {
            get { return _processImage; }
        }

        protected void SetProcessImage(IProcessImage processImage)
        {
            _processImage = processImage;
        }

        protected void SetProcessData(IProcessData processData)
        {
            _processData = processData;
        }
        #endregion

        #region Network Information
        protected void SetNetworkData(INetworkData networkData)
        {
            _networkData = networkData;
        }

        protected void SetNetworkInfoValidation(INetworkInfoValidation networlInfoValidation)
        {
            _networkInfoValidation = networlInfoValidation;
        }

        /// <summary>
        /// Runs inside the operation started by BeginRelease. It tests the controller field against
        /// both types independently, so an object that is both a provider and a
        /// CommunicationHandlerBase has both Release methods called, provider first. A null
        /// controller is skipped.
        /// </summary>
        protected virtual void Release(bool deleteInstance)
        {
            var communicationProvider = _communicationController as ICommunicationProvider;
            if (communicationProvider != null)
            {
                communicationProvider.Release();
            }

            var communicationHander = _communicationController as CommunicationHandlerBase;
            if (communicationHander != null)
            {
                communicationHander.Release();
            }
        }

        /// <summary>
        /// Empty by default. It is called only on the Reloaded path of InitializeOfflineDataset,
        /// with the new child topology.
        /// </summary>
        protected virtual void MapChildren(FdtList<ChangedTopologyNodes> newChildTopology)
        {
        }

        /// <summary>
        /// Empty by default. It is the final call in Initialize.
        /// </summary>
        protected virtual void CustomInitialize()
        {
        }
        #endregion
    }
}
