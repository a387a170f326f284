/*
 * Acts as the abstract device model of a device type manager: it wires the parameter data and
 * device communication together, builds the model's components, loads or seeds the dataset, and
 * publishes the list of functions to the host. The constructor runs first and registers the model
 * with the communication object. The host then calls Initialize, which creates the message
 * handlers and components, runs the subclass hook, configures the dataset and publishes the
 * functions, in that order. Later state changes flow through SetModifiedInDtm,
 * SetModifiedInDevice, IsOnline and EnableFunction. The function list is rebuilt from the data
 * model on every refresh, and the set of manually disabled function ids persists across refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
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
        /// <summary>
        /// One logger is shared by every instance of every subclass.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDeviceModel>.GetLogger();
        /// <summary>
        /// Backing field for IsOnline. It is read by InternalRefreshFunctions to decide whether
        /// functions that are not enabled offline are enabled.
        /// </summary>
        private bool _isOnline;

        /// <summary>
        /// Function ids switched off through EnableFunction. They stay disabled on every refresh
        /// until re-enabled, and an id may appear more than once because adding does not check for
        /// duplicates.
        /// </summary>
        private readonly List<int> _disabledFunctions = new List<int>();

        #region Constructor

        /// <summary>
        /// The communication object is given this model before any component exists, so Initialize
        /// on it cannot rely on the properties that the model's Initialize sets later. Any
        /// exception from these steps is logged and swallowed, so construction always completes.
        /// </summary>
        protected CoreDeviceModel(ICoreParameterData data, ICoreDeviceCommunication coreDeviceCommunication)
        {
            try
            {
                CoreData = data;
                CoreDeviceCommunication = coreDeviceCommunication;
                CoreDeviceCommunication.Initialize(this);

                // Empty or null names are filtered out, so an empty entry in the array means no
                // assembly is loaded.
                var assembliesOfDependantLibraries =
                    new[]
                        {
                            // PCL Library for visualization activate for productive use
                            "LiveCharts.Wpf" //leave this empty when library not required
                        }
                        .Where(it => !string.IsNullOrEmpty(it)).ToArray();
                foreach (var assembly in assembliesOfDependantLibraries)
                {
                    // Each name is loaded by a fully qualified assembly name with a fixed version,
                    // culture and token. A load failure goes to the catch block, and the remaining
                    // names in the array are then skipped.
                    System.Reflection.Assembly.Load(assembly + ", Version=0.7.11.0, Culture=neutral, PublicKeyToken=3b585c2a5f1a92c1");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, ".ctor");
            }
        }

        #endregion

        #region Public methods

        #region Implementation of IDeviceModel

        /// <summary>
        /// The order matters. DtmComponent must be set before logging and before ConfigureDataset
        /// and the function refresh read RuntimeInformation. DataSetState must be set before
        /// ConfigureDataset branches on it. The subclass hook runs after the default components
        /// exist, so it can replace them before the dataset is loaded.
        /// </summary>
        public void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology,
            ProgressCallback progressCallback)
        {
            DtmComponent = dtmComponent;
            Logger.Info($"Initialize: DtmSystemTag = {dtmComponent.RuntimeInformation.DtmSystemTag}", nameof(Initialize));

            // Maps function ids to UI message handlers. Ids 0 and 8 each get their own offline
            // handler instance, and ids 6 and 7 have no entry.
            FunctionMessageHandlers = new Dictionary<int, ICoreMessageHandler>
            {
                {
                    1, new CoreOnlineUiMessageHandler(this)
                },
                {
                    0, new CoreOfflineUiMessageHandler(this)
                },
                {
                    2, new CoreCompareUiMessageHandler(this)
                },
                {
                    3, new CoreObserveMessageUiHandler(this)
                },
                {
                    4, new CoreSetDeviceAddressUiMessageHandler(this)
                },
                {
                    5, new CoreDiagnosisUiMessageHandler(this)
                },
                {
                    8, new CoreOfflineUiMessageHandler(this)
                },
                {
                    9, new ChildListTableUiMessageHandler(this)
                }
            };

            // do model specific initialisation here
            InstanceDataSource = new CoreInstanceDataSource(this);
            InstanceData = new CoreInstanceData(this);
            NetworkData = new CoreNetworkData(this);
            HardwareInformation = new CoreHardwareInformation();
            Ports = new CorePorts();
            Reporting = new CoreReporting(this);
            // Communication controller and online operations are the same object that was passed
            // to the constructor.
            CommunicationController = CoreDeviceCommunication;
            ChildCommunicationChannel = null;
            OnlineOperations = CoreDeviceCommunication;
            DeviceData = new CoreDeviceData(this);
            Comparison = new CoreComparison(this);
            NetworkInfoValidation = null;
            ProcessData = null;
            ProcessImage = null;
            DtmMessageConnector = new CoreDtmMessageConnector(this);
            UserInterfaceConnector = new CoreUserInterfaceConnector(this);
            CommandFunction = null;
            ChildDtmEvents = null;

            DataSetState = datasetState;
            Initialize(this);
            ConfigureDataset(newChildTopology);
            InitializeFunctions();
        }

        /// <summary>
        /// The release work runs through the host's operation framework, sequentially and on a
        /// background thread. The returned handle must be passed to EndRelease.
        /// </summary>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmComponent.DtmOperation.Execute(ReleaseOperation, callback, asyncState, DtmOperationExecutionType.Sequential, DtmOperationThreadType.BackgroundThread, "BeginRelease", "BeginRelease");
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            // Blocks until the queued ReleaseOperation completes, and surfaces any exception it
            // threw.
            DtmOperation.End(asyncResult);
            Logger.Info("DTM released.", nameof(EndRelease));
        }

        /// <summary>
        /// The release body only logs. It runs on the background thread scheduled by BeginRelease.
        /// </summary>
        private void ReleaseOperation(DtmOperationContext context, DtmOperationCancellationToken token)
        {
            Logger.Info("Beginning release of DTM", nameof(BeginRelease));
        }

        /// <summary>
        /// Role access is not offered by this model. All three role-access members throw
        /// NotSupportedException.
        /// </summary>
        public IDeviceModelRoleAccess CreateDeviceModelRoleAccess(Guid roleId)
        {
            throw new NotSupportedException();
        }

        public IAsyncResult BeginCloseDeviceModelRoleAccess(Guid roleId, AsyncCallback callback,
            object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndCloseDeviceModelRoleAccess(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Logs the parallel and the sequential operation lists for each history entry that has
        /// any. If a debugger is attached, execution breaks there so the blocked state can be
        /// inspected.
        /// </summary>
        public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
        {
            // show warning in case a deadlock is detected
            diagnosticInformation.ExecutionHistory.ForEach(h =>
            {
                if (h.DtmOperations.ParallelDtmOperations.Any())
                {
                    Logger.Warning("Deadlock detected, list of parallel operation: " + string.Join(",", h.DtmOperations.ParallelDtmOperations), nameof(PossibleDeadlockDetected));
                }

                if (h.DtmOperations.SequentialDtmOperations.Any())
                {
                    Logger.Warning("Deadlock detected, list of sequential operation: " + string.Join(",", h.DtmOperations.SequentialDtmOperations), nameof(PossibleDeadlockDetected));
                }
            });

            if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        public IInstanceData InstanceData { get; protected set; }
        public INetworkData NetworkData { get; protected set; }
        public IHardwareInformation HardwareInformation { get; protected set; }
        public IPorts Ports { get; protected set; }
        public IReporting Reporting { get; protected set; }
        public IUserInterfaceConnector UserInterfaceConnector { get; protected set; }
        public ICommandFunction CommandFunction { get; protected set; }
        public IOnlineOperation OnlineOperations { get; protected set; }
        public IDtmMessageConnector DtmMessageConnector { get; protected set; }
        public IProcessData ProcessData { get; protected set; }
        public IProcessImage ProcessImage { get; protected set; }
        public INetworkInfoValidation NetworkInfoValidation { get; protected set; }
        public IDeviceCustomConfiguration DeviceCustomConfiguration { get; protected set; }
        public IInstanceCustomConfiguration InstanceCustomConfiguration { get; protected set; }
        public IDeviceData DeviceData { get; protected set; }
        public IComparison Comparison { get; protected set; }
        public ChildCommunicationChannel ChildCommunicationChannel { get; protected set; }
        public IChildDtmEvents ChildDtmEvents { get; protected set; }
        public ICommunicationController CommunicationController { get; protected set; }
        public IDtmComponent DtmComponent { get; private set; }

        #endregion

        #region Implementation of ICoreDeviceModel

        /// <summary>
        /// Rebuilds and republishes the function list using the current disabled set and online
        /// state.
        /// </summary>
        public void RefreshFunctions()
        {
            InternalRefreshFunctions();
        }

        // for disabling/enabling from outside if necessary
        public void EnableFunction(int functionId, bool enable = true)
        {
            InternalRefreshFunctions(functionId, enable);
        }

        /// <summary>
        /// Set in Initialize. It is null until then.
        /// </summary>
        public Dictionary<int, ICoreMessageHandler> FunctionMessageHandlers { get; protected set; }
        public ICoreDataSource InstanceDataSource { get; protected set; }
        public ICoreParameterData CoreData { get; }
        public ICoreDeviceCommunication CoreDeviceCommunication { get; protected set; }
        public IChildCommunication CoreChildCommunication { get; protected set; }
        public IChildSubTopology CoreChildSubTopology { get; protected set; }
        public IChildScanning CoreChildScanning { get; protected set; }

        /// <summary>
        /// Wraps the topic and optional payload in an event message and sends it as a UI function
        /// event through the host.
        /// </summary>
        public void SendUiTopic(UiTopic topic, object payload = null)
        {
            DtmComponent.Functions.SendUiFunctionEvent(new CoreDtmEventMessage(topic) {Payload = payload});
        }

        /// <summary>
        /// Casts InstanceData to CoreInstanceData, so a subclass that replaces InstanceData with
        /// another type gets an InvalidCastException here. The caller is blocked until the dataset
        /// state has been written.
        /// </summary>
        public void SetModifiedInDtm(ModificationInDtm modificationInDtm)
        {
            Logger.Info($"ModificationInDtm:{modificationInDtm}", nameof(SetModifiedInDtm));
            ((CoreInstanceData) InstanceData).ModifiedInDtm = modificationInDtm;
            InstanceDataSource.WriteInstanceDatasetState().Wait();
        }

        /// <summary>
        /// Only ConfigurationInDevice notifies the UI, and it does so before the state is stored.
        /// The cast requires DeviceData to be a CoreDeviceData.
        /// </summary>
        public void SetModifiedInDevice(ModificationInDevice modificationInDevice)
        {
            Logger.Info($"ModificationInDevice:{modificationInDevice}", nameof(SetModifiedInDevice));
            
            if(modificationInDevice == ModificationInDevice.ConfigurationInDevice)
            {
                // dynamic device requires to request updated parameter values
                SendUiTopic(UiTopics.ModifiedInDeviceTopic);
            }
            
            ((CoreDeviceData) DeviceData).ModifiedInDevice = modificationInDevice;
        }

        /// <summary>
        /// Setting this only stores and logs the value. The published functions change only after
        /// the next RefreshFunctions or EnableFunction call.
        /// </summary>
        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                _isOnline = value;
                Logger.Info($"CoreDeviceModel.IsOnline = {_isOnline}", nameof(IsOnline));
            }
        }

        public DatasetState DataSetState { get; set; }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// For a new dataset, the format id is written inside a transaction, the instance is marked
        /// as modified offline, and the defaults are written. Otherwise, the stored state, network
        /// info and child list are read back. All reads and writes block on their tasks.
        /// </summary>
        private void ConfigureDataset(FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology)
        {
            CoreData.ActiveDeviceType = DtmComponent.RuntimeInformation.GetActiveDevice().Identity.Name;

            if (DataSetState == DatasetState.New)
            {
                DtmComponent.Dataset.ExecuteTransaction(() =>
                {
                    DtmComponent.Dataset.FormatId = DtmComponent.RuntimeInformation.GetActiveDevice().DatasetFormatId.Value;
                });
            
                // dataset was created for the first time -> write the default values from the coreData to the data source
                SetModifiedInDtm(ModificationInDtm.Offline);
                // Writes the parameter ids and values selected by filter value 0x03 as the initial
                // dataset content.
                InstanceDataSource.WriteData(CoreData.GetParameterDataIdAndValues((Filter)0x03)).Wait();
            }
            else
            {
                //read the current dataset state
                InstanceDataSource.ReadDataSetState().Wait();
                //read network info from dataset
                var busCategoryAndAddress = InstanceDataSource.ReadNetworkDataInfo().Result;
                //the list of bus categories could be empty
                if (busCategoryAndAddress.Item1 != null && busCategoryAndAddress.Item1.Any())
                {                
                    // An empty or null protocol list keeps whatever ActiveProtocols already holds.
                    NetworkData.ActiveProtocols = busCategoryAndAddress.Item1;
                }
                //we should only have one addressInfo
                if (busCategoryAndAddress.Item2 != null && busCategoryAndAddress.Item2.Any())
                {
                    // Only the value of the first address entry is applied, and any further
                    // entries are ignored.
                    NetworkData.SetAddressInfo(busCategoryAndAddress.Item2.First().Value);
                }
                //read the child topology
                var childTopology = InstanceDataSource.ReadChildDtmListInfo().Result;
                if (childTopology != null)
                {
                    
                    // In a snippet, child system tags may have changed. Each stored child whose
                    // tag matches an old node in newChildTopology takes that node's new tag.
                    // Children with no match keep their tag.
                    if (DataSetState == DatasetState.Snippet)
                    {
                        foreach( var childDtm in childTopology)
                        {
                            // Device renamed?
                            var renamedNode = newChildTopology.Find(a => a.OldTopologyNode.DtmSystemTag == childDtm.SystemTag);
                            if (renamedNode != null)
                            {
                                childDtm.SystemTag = renamedNode.NewTopologyNode.DtmSystemTag;
                            }
                        }
                    }

                    ((CoreChildSubTopology) ChildCommunicationChannel.SubTopology).ChildList = childTopology;
                }
            }
        }

        /// <summary>
        /// With the default id of -1, the disabled set is left alone and the list is simply
        /// rebuilt. For example, EnableFunction(5, false) adds 5 to the set, and the item for
        /// function 5 is built disabled. A later RefreshFunctions() still disables it because 5 is
        /// in the set. EnableFunction(5, true) removes every 5 from the set.
        /// </summary>
        private void InternalRefreshFunctions(int functionId = -1, bool enabled = true)
        {
            // manage disabled functions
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
            // The default function is the first data-model item flagged as default. If none is
            // flagged, it is null.
            var functionInfo = new FunctionInfo
            {
                DefaultFunctionId = CoreData.DataModel.CoreFunctionItems.FirstOrDefault(i => i.Default)?.FunctionId,
                FunctionItems = new FdtList<FunctionItem>()
            };
            Logger.Info($"Refresh functions, DtmOnlineState = {onlineState}, Current User Level = {currentUserLevel} ", nameof(InternalRefreshFunctions));

            foreach (var function in CoreData.DataModel.CoreFunctionItems)
            {
                // Items are built in data-model order, and each is either a UI function or a
                // command function.
                ExecutableFunction functionItem;
                if (function.IsUiFunction)
                {
                    functionItem = new UiFunction
                    {
                        FunctionId = function.FunctionId,
                        ApplicationId =
                            !string.IsNullOrEmpty(function.ApplicationId)
                                ? function.ApplicationId.ToEnum<Fdt.ApplicationId>()
                                : (Fdt.ApplicationId?) null,
                        Enabled = function.FunctionId != functionId || enabled,
                        Hidden = Constant.UserAccountUserLevelMapping[function.UserAccount] > currentUserLevel ||
                                 function.FunctionId == Constant.OnlinePageFunctionId,
                        Label = function.Label,
                        Descriptor = function.Descriptor
                    };
                }
                else
                {
                    // Command functions use the same rules as UI functions, except that the online
                    // page id does not hide them.
                    functionItem = new CommandFunction
                    {
                        FunctionId = function.FunctionId,
                        ApplicationId =
                            !string.IsNullOrEmpty(function.ApplicationId)
                                ? function.ApplicationId.ToEnum<Fdt.ApplicationId>()
                                : (Fdt.ApplicationId?) null,
                        Enabled = function.FunctionId != functionId || enabled,
                        Hidden = Constant.UserAccountUserLevelMapping[function.UserAccount] > currentUserLevel,
                        Label = function.Label,
                        Descriptor = function.Descriptor
                    };
                }

                // This overrides the Enabled value computed above. For example, EnableFunction(3,
                // true) while offline still yields disabled if function 3 is not enabled offline.
                if (!function.EnabledOffline)
                {
                    //all functions are disabled when offline
                    functionItem.Enabled = IsOnline;
                }

                //although the offline flag may be set the _disabledFunctions list may enable/disable it
                if (_disabledFunctions.Contains(function.FunctionId))
                {
                    // Applied last, so a disabled id wins over both the online state and the
                    // enable flag.
                    functionItem.Enabled = false;
                }

                functionInfo.FunctionItems.Add(functionItem);
                Logger.Info($"Function '{functionItem.Label}' => ApplicationId: {functionItem.ApplicationId}, Enabled: {functionItem.Enabled}, Hidden: {functionItem.Hidden}", nameof(InternalRefreshFunctions));
            }

            // Replaces the host's whole function list with the rebuilt one.
            DtmComponent.Functions.SetFunctions(functionInfo);
        }

        /// <summary>
        /// Called at the end of Initialize. Subclasses can override it to publish functions
        /// differently.
        /// </summary>
        protected virtual void InitializeFunctions()
        {
            RefreshFunctions();
        }

        /// <summary>
        /// Subclass hook that runs after the default components are created and before the dataset
        /// is configured.
        /// </summary>
        protected virtual void Initialize(ICoreDeviceModel coreDeviceModel)
        {
        }

        #endregion
    }
}
