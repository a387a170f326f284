using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Fdt.Frame;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Messages;
using Telsarel.Core.DataSources;
using Telsarel.Core.Interfaces;
using Telsarel.Core.MessageHandlers;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    public abstract class CoreDeviceModel : ICoreDeviceModel
    {
        #region Fields

        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDeviceModel>.GetLogger();

        /// <summary>
        /// The is online state
        /// </summary>
        private bool _isOnline;

        /// <summary>
        /// The disabled functions.
        /// </summary>
        private readonly List<int> _disabledFunctions = new List<int>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CoreDeviceModel"/> class.
        /// </summary>
        /// <param name="data">The core parameter data.</param>
        /// <param name="coreDeviceCommunication">Core device communication.</param>
        protected CoreDeviceModel(ICoreParameterData data, ICoreDeviceCommunication coreDeviceCommunication)
        {
            try
            {
                CoreData = data;
                CoreDeviceCommunication = coreDeviceCommunication;
                // Communication is initialised with this model before DtmComponent exists, so
                // Initialize on the communication object must not rely on host runtime
                // information.
                CoreDeviceCommunication.Initialize(this);
                UserInterfaceConnector = null;
                ProcessData = null;
                ProcessImage = null;
                NetworkInfoValidation = null;
                DeviceCustomConfiguration = null;
                InstanceCustomConfiguration = null;
                ChildCommunicationChannel = null;
                ChildDtmEvents = null;
                CommunicationController = null;

                // Loads the charting assembly eagerly so later UI use finds it; a load failure is
                // only logged and construction continues.
                Assembly.Load("LiveCharts.Wpf, Version=0.7.11.0, Culture=neutral, PublicKeyToken=3b585c2a5f1a92c1");
            }
            catch (Exception ex)
            {
                // Any exception during construction is logged and swallowed, so the object can
                // exist with CoreData or CoreDeviceCommunication still unset.
                Logger.Error(ex, ".ctor");
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Initializes the device model for the specified DTM.
        /// This method is called synchronously once for instantiation.
        /// </summary>
        /// <param name="dtmComponent">The common component.</param>
        /// <param name="datasetState">State of the dataset.</param>
        /// <param name="newChildTopology">The new child topology.</param>
        /// <param name="progressCallback">The progress callback.</param>
        public void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
        {
            DtmComponent = dtmComponent;

            Logger.Info($"Initialize: DtmSystemTag = {dtmComponent.RuntimeInformation.DtmSystemTag}", nameof(Initialize));

            // Handlers for the four built-in UI functions; derived classes add more through
            // AddFunctionHandler, and a duplicate id there throws from Dictionary.Add.
            FunctionMessageHandlers = new Dictionary<int, ICoreMessageHandler>
            {
                {(int) CoreFunctionId.OnlineUi, new CoreOnlineUiMessageHandler(this)},
                {(int) CoreFunctionId.OfflineUi, new CoreOfflineUiMessageHandler(this)},
                {(int) CoreFunctionId.CompareUi, new CoreCompareUiMessageHandler(this)},
                {(int) CoreFunctionId.ObserveUi, new CoreObserveMessageUiHandler(this)}
            };

            // The data source must exist before ConfigureDataset, which reads or writes through
            // it.
            InstanceDataSource = new CoreInstanceDataSource((this));
            InstanceData = new CoreInstanceData(this);
            NetworkData = new CoreNetworkData(this);
            HardwareInformation = new CoreHardwareInformation();
            Ports = new CorePorts();
            Reporting = new CoreReporting(this);
            UserInterfaceConnector = new CoreUserInterfaceConnector(this);
            CommandFunction = new CoreCommandFunction();
            DeviceData = new CoreDeviceData(this);
            Comparison = new CoreComparison(this);

            // Runs before CommunicationController and OnlineOperations are set, so dataset setup
            // must not go through online operations.
            ConfigureDataset(datasetState);

            CommunicationController = CoreDeviceCommunication;
            OnlineOperations = CoreDeviceCommunication;
            DtmMessageConnector = new CoreDtmMessageConnector();

            // Initialize device type specific communication controller, variables, functions, messages.
            Initialize((ICoreDeviceModel)this);

            // Initialize functions
            InitializeFunctions();
        }

        /// <summary>
        /// Begins the release.
        /// </summary>
        /// <param name="deleteInstance">If <c>true</c> delete instance; otherwise keep the instance.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>An IAsyncResult that represents the asynchronous begin release.</returns>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Implements a call-er save release handling in an asynchronous operation.
            return DtmComponent.DtmOperation.Execute((context, token) =>
                {
                    Logger.Info("Beginning release of DTM", "BeginRelease");
                }, callback, asyncState);
        }

        /// <summary>
        /// Ends the release.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndRelease(IAsyncResult asyncResult)
        {
            // Complete asynchronous release.
            DtmOperation.End(asyncResult);
            Logger.Info("DTM released.", nameof(EndRelease));
        }

        /// <summary>
        /// Creates the device model role access.
        /// </summary>
        /// <param name="roleId">The role identifier.</param>
        /// <returns>The DeviceModelRoleAccess.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            // Role-based access is not offered by this component; all three role access members
            // throw NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Closes the device model role access.
        /// </summary>
        /// <param name="roleId">The role identifier.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The async state.</param>
        /// <returns>The IAsyncResult.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public IAsyncResult BeginCloseDeviceModelRoleAccess(Guid roleId, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Ends the close device model role access.
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <exception cref="System.NotSupportedException"></exception>
        public void EndCloseDeviceModelRoleAccess(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Indication of potential deadlock detected in DTM while executing on UI thread.
        /// Deadlock happens when using "lock" statement or "EnterCriticalSection", "Monitor.Enter" on UI thread.
        /// </summary>
        /// <param name="diagnosticInformation"></param>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            // Log current running operations.
            diagnosticInformation.ExecutionHistory.ForEach(h =>
            {
                if (h.DtmOperations.ParallelDtmOperations.Any())
                    Logger.Warning($"Deadlock detected, list of parallel operation: {string.Join(",", h.DtmOperations.ParallelDtmOperations)}", nameof(PossibleDeadlockDetected));

                if (h.DtmOperations.SequentialDtmOperations.Any())
                    Logger.Warning($"Deadlock detected, list of sequential operation: {string.Join(",", h.DtmOperations.SequentialDtmOperations)}", nameof(PossibleDeadlockDetected));
            });

            // Stops in the debugger only when one is attached; in normal runs the warnings are the
            // only trace.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Gets the instance data.
        /// </summary>
        /// <value>The instance data.</value>
        public IInstanceData InstanceData { get; private set; }

        /// <summary>
        /// Gets the network data.
        /// </summary>
        /// <value>The network data.</value>
        public INetworkData NetworkData { get; private set; }

        /// <summary>
        /// Gets the hardware information.
        /// </summary>
        /// <value>The hardware information.</value>
        public IHardwareInformation HardwareInformation { get; private set; }

        /// <summary>
        /// Gets the ports.
        /// </summary>
        /// <value>The ports.</value>
        public IPorts Ports { get; private set; }

        /// <summary>
        /// Gets the reporting.
        /// </summary>
        /// <value>The reporting.</value>
        public IReporting Reporting { get; private set; }

        /// <summary>
        /// Gets the user interface connector.
        /// </summary>
        /// <value>The user interface connector.</value>
        public IUserInterfaceConnector UserInterfaceConnector { get; private set; }

        /// <summary>
        /// Gets the command function.
        /// </summary>
        /// <value>The command function.</value>
        public ICommandFunction CommandFunction { get; private set; }

        /// <summary>
        /// Gets the online operation.
        /// </summary>
        /// <value>The online operation.</value>
        public IOnlineOperation OnlineOperations { get; private set; }

        /// <summary>
        /// Gets the dtm message connector.
        /// </summary>
        /// <value>The dtm message connector.</value>
        public IDtmMessageConnector DtmMessageConnector { get; private set; }

        /// <summary>
        /// Gets the process data.
        /// </summary>
        /// <value>The process data.</value>
        public IProcessData ProcessData { get; private set; }

        /// <summary>
        /// Gets the process image.
        /// </summary>
        /// <value>The process image.</value>
        public IProcessImage ProcessImage { get; private set; }

        /// <summary>
        /// Gets the network information validation.
        /// </summary>
        /// <value>The network information validation.</value>
        public INetworkInfoValidation NetworkInfoValidation { get; private set; }

        /// <summary>
        /// Gets the device custom configuration.
        /// </summary>
        /// <value>The device custom configuration.</value>
        public IDeviceCustomConfiguration DeviceCustomConfiguration { get; private set; }

        /// <summary>
        /// Gets the instance custom configuration.
        /// </summary>
        /// <value>The instance custom configuration.</value>
        public IInstanceCustomConfiguration InstanceCustomConfiguration { get; private set; }

        /// <summary>
        /// Gets the device data.
        /// </summary>
        /// <value>The device data.</value>
        public IDeviceData DeviceData { get; private set; }

        /// <summary>
        /// Gets the comparison.
        /// </summary>
        /// <value>The comparison.</value>
        public IComparison Comparison { get; private set; }

        /// <summary>
        /// Gets the child communication channel.
        /// </summary>
        /// <value>The child communication channel.</value>
        public ChildCommunicationChannel ChildCommunicationChannel { get; private set; }

        /// <summary>
        /// Gets the child DTM events.
        /// </summary>
        /// <value>The child DTM events.</value>
        public IChildDtmEvents ChildDtmEvents { get; private set; }

        /// <summary>
        /// Gets the communication controller.
        /// </summary>
        /// <value>The communication controller.</value>
        public ICommunicationController CommunicationController { get; private set; }

        /// <summary>
        /// Gets the DTM component.
        /// </summary>
        /// <value>The DTM component.</value>
        public IDtmComponent DtmComponent { get; private set; }

        /// <summary>
        /// Refresh functions.
        /// </summary>
        public void RefreshFunctions()
        {
            InternalRefreshFunctions();
        }

        /// <summary>
        /// Enable/Disable function.
        /// </summary>
        public void EnableFunction(int functionId, bool enable = true)
        {
            // Passing a non-negative id records the enable state persistently; a negative id only
            // republishes the current list.
            InternalRefreshFunctions(functionId, enable);
        }

        /// <summary>
        /// Gets the function message handlers.
        /// </summary>
        /// <value>The function message handlers.</value>
        public Dictionary<int, ICoreMessageHandler> FunctionMessageHandlers { get; private set; }

        /// <summary>
        /// Gets or sets the instance data source.
        /// </summary>
        /// <value>The instance data source.</value>
        public ICoreDataSource InstanceDataSource { get; private set; }

        #endregion Public Methods

        /// <summary>
        /// Gets the core data.
        /// </summary>
        public ICoreParameterData CoreData { get; }

        /// <summary>
        /// Gets the core device communication.
        /// </summary>
        public ICoreDeviceCommunication CoreDeviceCommunication { get; }

        #region Protected Methods

        /// <summary>
        /// Initializes the functions.
        /// </summary>
        protected virtual void InitializeFunctions()
        {
            RefreshFunctions();
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Sends the user interface topic.
        /// </summary>
        /// <param name="topic">The topic.</param>
        /// <param name="payload">The payload.</param>
        public void SendUiTopic(UiTopic topic, object payload = null)
        {
            DtmComponent.Functions.SendUiFunctionEvent(new CoreDtmEventMessage(topic) { Payload = payload });
        }

        /// <summary>
        /// Change modification state in while doing device data dirty.
        /// </summary>
        public void SetModifiedInDtm(ModificationInDtm modificationInDtm)
        {
            ((CoreInstanceData)InstanceData).ModifiedInDtm = modificationInDtm;
            // The new state is persisted immediately and synchronously, so callers block until the
            // dataset write completes.
            InstanceDataSource.WriteInstanceDatasetState().Wait();
        }

        /// <summary>
        /// Sets the modified in device.
        /// </summary>
        /// <param name="modificationInDevice">The modification in device.</param>
        public void SetModifiedInDevice(ModificationInDevice modificationInDevice)
        {
            ((CoreDeviceData)DeviceData).ModifiedInDevice = modificationInDevice;
        }

        /// <summary>
        /// Gets or sets the online status can be online, or offline (Observe Mode).
        /// </summary>
        /// <value><c>true</c> if online; otherwise, <c>false</c>.</value>
        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                _isOnline = value;
                Logger.Info($"CoreDeviceModel.IsOnline = {_isOnline}", nameof(IsOnline));
            }
        }
        #endregion Public Methods

        #region Helper Methods

        /// <summary>
        /// Configures the dataset.
        /// </summary>
        private void ConfigureDataset(DatasetState datasetState)
        {
            if (datasetState == DatasetState.New)
            {
                // The format id must be set inside a dataset transaction for a new dataset;
                // GetActiveDevice must supply a DatasetFormatId or Value throws.
                DtmComponent.Dataset.ExecuteTransaction(() =>
                {
                    DtmComponent.Dataset.FormatId = DtmComponent.RuntimeInformation.GetActiveDevice().DatasetFormatId.Value;
                });

                // A freshly created dataset starts as not modified before the default parameter
                // values are written.
                SetModifiedInDtm(ModificationInDtm.NotModified);

                // New datasets are filled with every current parameter id and value; existing
                // datasets only load their state below.
                InstanceDataSource.WriteData(CoreData.GetParameterDataIdAndValues()).Wait();
                return;
            }

            // Load the dataset state at first, the other data will be loaded based on operation mode in InstanceData and DeviceData classes.
            InstanceDataSource.ReadDataSetState();
        }

        /// <summary>
        /// Internal refresh functions.
        /// </summary>
        /// <param name="functionId">The function identifier.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        private void InternalRefreshFunctions(int functionId = -1, bool enabled = true)
        {
            // Ids are tracked in a list, so disabling the same id twice adds it twice and one
            // enable call removes every entry.
            if (functionId > -1)
            {
                if (enabled)
                {
                    _disabledFunctions.RemoveAll(id => id == functionId);
                }
                else
                {
                    _disabledFunctions.Add(functionId);
                }
            }

            var currentUserLevel = DtmComponent.RuntimeInformation.UserInfo.Level;
            var onlineState = DtmComponent.RuntimeInformation.DtmOnlineState;
            // The default function is the first item flagged Default; with none flagged it stays
            // null.
            var functionInfo = new FunctionInfo { DefaultFunctionId = CoreData.DataModel.CoreFunctionItems.FirstOrDefault(i => i.Default)?.FunctionId, FunctionItems = new FdtList<FunctionItem>() };

            Logger.Info($"Refresh functions, DtmOnlineState = {onlineState}, Current User Level = {currentUserLevel} ", "InternalRefreshFunctions");

            foreach (var item in CoreData.DataModel.CoreFunctionItems)
            {
                var uiFunction = new UiFunction
                {
                    FunctionId = item.FunctionId,
                    ApplicationId = item.ApplicationId.ToEnum<ApplicationId>(),
                    Enabled = item.FunctionId == functionId ? enabled : true,
                    Hidden = Constant.UserAccountUserLevelMapping[item.UserAccount] > currentUserLevel,
                    Label = item.Label,
                    Descriptor = item.Descriptor
                };

                // Functions not allowed offline follow IsOnline, which overrides any enable
                // request made for this item in this call.
                if (!item.EnabledOffline)
                {
                    uiFunction.Enabled = IsOnline;
                }

                // The disabled list wins over both the online state and the current request, so
                // disabled functions stay disabled on every later refresh.
                if (_disabledFunctions.Contains(item.FunctionId))
                {
                    uiFunction.Enabled = false;
                }

                functionInfo.FunctionItems.Add(uiFunction);

                Logger.Info($"Function '{uiFunction.Label}' => ApplicationId: {uiFunction.ApplicationId}, Enabled: {uiFunction.Enabled}, Hidden: {uiFunction.Hidden}", "InternalRefreshFunctions");
            }

            // The whole function list is replaced on each refresh, not patched per item.
            DtmComponent.Functions.SetFunctions(functionInfo);
        }

        /// <summary>
        /// Adds the function handler.
        /// </summary>
        /// <param name="functionId">The function identifier.</param>
        /// <param name="handler">The handler.</param>
        protected void AddFunctionHandler(int functionId, ICoreMessageHandler handler)
        {
            FunctionMessageHandlers.Add(functionId, handler);
        }

        /// <summary>
        /// Called from constructor of device implementation.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This function is called by Core.DeviceModel once for each created
        /// instance. Use this function for initialization that should be
        /// executed after the information from the FDT host about component
        /// is available. This includes a successful Initialize for Core.DeviceModel.
        /// Initialize might not have been called during construction. The host
        /// may choose to release the instance immediately if message database access
        /// (<see cref="DtmMessageConnector" />) or topology database (<see cref="Fdt.Dtm.CommonComponent.Infrastructure.Topology.TopologyAccessor" />)
        /// is not possible.
        /// </para>
        /// </remarks>
        protected virtual void Initialize(ICoreDeviceModel coreDeviceModel)
        {
        }
        #endregion Helper Methods
    }
}
