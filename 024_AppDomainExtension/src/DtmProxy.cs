/*
 * Exposes a DTM through IDtm by forwarding each IDtm member to an IDtmRemoteable marshaller held
 * by the base class. Sub-interface properties take the remoteable object the marshaller returns
 * and wrap it in a matching proxy, or return null when the marshaller returns null. Scalar values
 * come back through SafeGet, and setters wrap values with ParameterCarrierFactory. Events are
 * bridged lazily: one handler is attached to the marshaller when the first local handler arrives
 * and detached when the last one leaves, and carrier arguments are unwrapped before local handlers
 * run. Init records the root path that the two messaging properties later pass to
 * MessageTypeLoader, so Init should run before those properties are read.
 */
using System;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.ProcessImage;
using Fdt.Frame;
using Fdt.Frame.Storage;

using AppDomainExtension.Carriers;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Proxy;

namespace AppDomainExtension
{
    /// <summary>
    /// The generic argument fixes the type of Marshaller, so every member below calls into
    /// IDtmRemoteable rather than into a DTM object.
    /// </summary>
    internal class DtmProxy : ProxyBase<IDtmRemoteable>, IDtm
    {
        /// <summary>
        /// Set by Init and null until then. It is passed to MessageTypeLoader on each read of
        /// DtmUiMessaging or DtmMessaging.
        /// </summary>
        private string _dtmRootPath;

        /// <summary>
        /// Constructor
        /// </summary>
        internal DtmProxy(IDtmRemoteable marshaller)
            : base(marshaller)
        {
        }

        /// <summary>
        /// Like the other sub-interface getters below, this builds a fresh proxy around the
        /// marshaller's current result on every read, so two reads yield two distinct proxy
        /// objects. A null remote maps to null, which tells the caller the interface is not
        /// offered.
        /// </summary>
        public IDtmInformation DtmInformation
        {
            get
            {
                IDtmInformationRemoteable remote = this.Marshaller.DtmInformation;
                if (remote != null)
                {
                    return new DtmInformationProxy(remote);
                }

                return null;
            }
        }

        public IDtmUiMessaging DtmUiMessaging
        {
            get
            {
                IDtmUiMessagingRemoteable remote = this.Marshaller.DtmUiMessaging;
                if (remote != null)
                {
                    // Message types are loaded on every read, before the proxy is returned, using
                    // the root path captured by Init; if the property is read before Init, the
                    // path argument is null. The UI message types are fetched through the
                    // marshaller's DtmUiMessaging property again, not through the local remote
                    // variable.
                    MessageTypeLoader.LoadMessageTypes(this.SafeGet(this.Marshaller.DtmUiMessaging.UiMessageTypes), 
                        MessageTypeLoader.LoadingCategory.Common,
                        _dtmRootPath);

                    return new DtmUiMessagingProxy(remote);
                }

                return null;
            }
        }

        public IHardwareInformation HardwareInformation
        {
            get
            {
                IHardwareInformationRemoteable remote = this.Marshaller.HardwareInformation;
                if (remote != null)
                {
                    return new HardwareInformationProxy(remote);
                }

                return null;
            }
        }

        public IOnlineOperation OnlineOperations
        {
            get
            {
                IOnlineOperationRemoteable remote = this.Marshaller.OnlineOperations;
                if (remote != null)
                {
                    return new OnlineOperationProxy(remote);
                }

                return null;
            }
        }

        public IChannels Channels
        {
            get 
            {
                IChannelsRemoteable remote = this.Marshaller.Channels;
                if (remote != null)
                {
                    return new ChannelsProxy(remote);
                }

                return null;
            }
        }

        public IDeviceData DeviceData
        {
            get 
            {
                IDeviceDataRemoteable remote = this.Marshaller.DeviceData;
                if (remote != null)
                {
                    return new DeviceDataProxy(remote);
                }

                return null;
            }
        }

        public IInstanceData InstanceData
        {
            get 
            {
                IInstanceDataRemoteable remote = this.Marshaller.InstanceData;
                if (remote != null)
                {
                    return new InstanceDataProxy(remote);
                }

                return null;
            }
        }

        public IFunction Functions
        {
            get 
            {
                IFunctionRemoteable remote = this.Marshaller.Functions;
                if (remote != null)
                {
                    return new FunctionProxy(remote);
                }

                return null;
            }
        }

        public ICommandFunction CommandFunction
        {
            get 
            {
                ICommandFunctionRemoteable remote = this.Marshaller.CommandFunction;
                if (remote != null)
                {
                    return new CommandFunctionProxy(remote);
                }

                return null;
            }
        }

        public INetworkData NetworkData
        {
            get 
            {
                INetworkDataRemoteable remote = this.Marshaller.NetworkData;
                if (remote != null)
                {
                    return new NetworkDataProxy(remote);
                }

                return null;
            }
        }

        public IProcessData ProcessData
        {
            get 
            {
                IProcessDataRemoteable remote = this.Marshaller.ProcessData;
                if (remote != null)
                {
                    return new ProcessDataProxy(remote);
                }

                return null;
            }
        }

        public IProcessImage ProcessImage
        {
            get 
            {
                IProcessImageRemoteable remote = this.Marshaller.ProcessImage;
                if (remote != null)
                {
                    return new ProcessImageProxy(remote);
                }

                return null;
            }
        }

        public IChildDtmEvents ChildDtmEvents
        {
            get 
            {
                IChildDtmEventsRemoteable remote = this.Marshaller.ChildDtmEvents;
                if (remote != null)
                {
                    return new ChildDtmEventsProxy(remote);
                }

                return null;
            }
        }
        
        public IComparison Comparison
        {
            get 
            {
                IComparisonRemoteable remote = this.Marshaller.Comparison;
                if (remote != null)
                {
                    return new ComparisonProxy(remote);
                }

                return null;
            }
        }

        public IReporting Reporting
        {
            get 
            {
                IReportingRemoteable remote = this.Marshaller.Reporting;
                if (remote != null)
                {
                    return new ReportingProxy(remote);
                }

                return null;
            }
        }
        
        public INetworkInfoValidation NetworkInfoValidation
        {
            get 
            {
                INetworkInfoValidationRemoteable remote = this.Marshaller.NetworkInfoValidation;
                if (remote != null)
                {
                    return new NetworkInfoValidationProxy(remote);
                }

                return null;
            }
        }

        public IPorts Ports
        {
            get 
            {
                IPortsRemoteable remote = this.Marshaller.Ports;
                if (remote != null)
                {
                    return new PortsProxy(remote);
                }

                return null;
            }
        }

        public IDtmMessaging DtmMessaging
        {
            get 
            {
                IDtmMessagingRemoteable remote = this.Marshaller.DtmMessaging;
                if (remote != null)
                {
                    // Same loading step as DtmUiMessaging, but it uses the private message types
                    // instead of the UI ones, and it runs on each read of this property.
                    MessageTypeLoader.LoadMessageTypes(this.SafeGet(this.Marshaller.DtmMessaging.PrivateMessageTypes),
                        MessageTypeLoader.LoadingCategory.Common,
                        _dtmRootPath);

                    return new DtmMessagingProxy(remote);
                }

                return null;
            }
        }

        public IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get 
            {
                IInstanceCustomConfigurationRemoteable remote = this.Marshaller.InstanceCustomConfiguration;
                if (remote != null)
                {
                    return new InstanceCustomConfigurationProxy(remote);
                }

                return null;
            }
        }

        public IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get 
            {
                IDeviceCustomConfigurationRemoteable remote = this.Marshaller.DeviceCustomConfiguration;
                if (remote != null)
                {
                    return new DeviceCustomConfigurationProxy(remote);
                }

                return null;
            }
        }

        public Version FdtVersion
        {
            // The value crosses the boundary inside a carrier and is unwrapped by SafeGet;
            // DtmSystemTag, DtmSystemGuiLabel, ActiveType and TraceLevel read their values the
            // same way.
            get { return this.SafeGet(this.Marshaller.FdtVersion); }
        }

        #region DTM Identification
        public Guid DtmSystemTag
        {
            get { return this.SafeGet(this.Marshaller.DtmSystemTag); }
        }

        public string DtmSystemGuiLabel
        {
            get { return this.SafeGet(this.Marshaller.DtmSystemGuiLabel); }
            // The new label is wrapped in a carrier by ParameterCarrierFactory before it is handed
            // to the marshaller; the TraceLevel setter below follows the same path.
            set { this.Marshaller.DtmSystemGuiLabel = ParameterCarrierFactory.Create(value); }
        }
        #endregion

        #region DTM Type
        public TypeInfo ActiveType
        {
            get { return this.SafeGet(this.Marshaller.ActiveType); }
        }

        /// <summary>
        /// Bridges the marshaller's remote event to local handlers. A single RaiseActiveTypeChanged
        /// delegate is attached to the marshaller only when the local list goes from empty to
        /// non-empty, and it is detached when the list becomes empty again, so many local
        /// subscribers cost one remote subscription. The other three events below repeat this
        /// pattern.
        /// </summary>
        public event ActiveTypeChangedEventHandler ActiveTypeChanged
        {
            add 
            {
                if (_activeTypeChangedEventHandler == null)
                {
                    this.Marshaller.ActiveTypeChanged += new ActiveTypeChangedEventHandlerRemoteable(RaiseActiveTypeChanged);
                }

                // The local list is extended after the remote subscription is made. Adding the
                // same handler twice stores it twice, and it is then invoked twice per
                // notification.
                _activeTypeChangedEventHandler += value;
            }
            remove 
            {
                // Removing a handler that was never added leaves the list unchanged.
                _activeTypeChangedEventHandler -= value;

                if (_activeTypeChangedEventHandler == null)
                {
                    // A new delegate over the same method and the same instance compares equal to
                    // the one attached in add, so this call removes that subscription.
                    this.Marshaller.ActiveTypeChanged -= new ActiveTypeChangedEventHandlerRemoteable(RaiseActiveTypeChanged);
                }
            }
        }
        #endregion

        #region Logging Info
        public TraceEventType TraceLevel
        {
            get { return this.SafeGet(this.Marshaller.TraceLevel); }
            set { this.Marshaller.TraceLevel = ParameterCarrierFactory.Create(value); }
        }
        #endregion        

        public event OnlineStateChangedEventHandler OnlineStateChanged
        {
            add 
            {
                if (_onlineStateChangedEventHandler == null)
                {
                    this.Marshaller.OnlineStateChanged += new OnlineStateChangedEventHandlerRemoteable(RaiseOnlineStateChanged);
                }

                _onlineStateChangedEventHandler += value;
            }
            remove
            {
                _onlineStateChangedEventHandler -= value;

                if (_onlineStateChangedEventHandler == null)
                {
                    this.Marshaller.OnlineStateChanged -= new OnlineStateChangedEventHandlerRemoteable(RaiseOnlineStateChanged);
                }
            }
        }

        public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished
        {
            add 
            {
                if (_deviceTypeCheckFinishedEventHandler == null)
                {
                    this.Marshaller.DeviceTypeCheckFinished += new DeviceTypeCheckFinishedEventHandlerRemoteable(RaiseDeviceTypeCheckFinished);
                }

                _deviceTypeCheckFinishedEventHandler += value;
            }
            remove
            {
                _deviceTypeCheckFinishedEventHandler -= value;

                if (_deviceTypeCheckFinishedEventHandler == null)
                {
                    this.Marshaller.DeviceTypeCheckFinished -= new DeviceTypeCheckFinishedEventHandlerRemoteable(RaiseDeviceTypeCheckFinished);
                }
            }
        }

        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged
        {
            add
            {
                if (_communicationInProgressChangedEventHandler == null)
                {
                    this.Marshaller.CommunicationInProgressChanged += new CommunicationInProgressChangedEventHandlerRemoteable(RaiseCommunicationInProgressChanged);
                }

                _communicationInProgressChangedEventHandler += value;
            }
            remove
            {
                _communicationInProgressChangedEventHandler -= value;

                if (_communicationInProgressChangedEventHandler == null)
                {
                    this.Marshaller.CommunicationInProgressChanged -= new CommunicationInProgressChangedEventHandlerRemoteable(RaiseCommunicationInProgressChanged);
                }
            }
        }

        /// <summary>
        /// Disposal is forwarded to the marshaller; the local handler lists and the stored root
        /// path are left as they are.
        /// </summary>
        public void Dispose()
        {
            this.Marshaller.Dispose();
        }

        public void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, UserInfo userInfo, IFrame frame)
        {
            // Stored before the remote call, so the path is kept even if the forwarded Init
            // throws.
            _dtmRootPath = dtmRootPath;

            // Forwarded synchronously through the base helper InvokeSynchronousVoid, with all five
            // arguments handed to it together with the marshaller's Init.
            InvokeSynchronousVoid(this.Marshaller.Init, dtmRootPath, dtmInitData, dtmSystemTag, userInfo, frame);
        }

        public void InitData(Guid typeId, IDataset dataset)
        {
            InvokeSynchronousVoid(this.Marshaller.InitData, typeId, dataset);
        }

        /// <summary>
        /// The two LoadData overloads each map to the marshaller overload with matching parameters;
        /// the argument list picks the target. This one carries the cloned flag and the list of
        /// changed child topology nodes.
        /// </summary>
        public void LoadData(IDataset dataset, bool isCloned, FdtList<ChangedTopologyNodes> newChildTopology)
        {
            InvokeSynchronousVoid(this.Marshaller.LoadData, dataset, isCloned, newChildTopology);
        }

        public void LoadData(Guid newTypeId, IDataset dataset)
        {
            InvokeSynchronousVoid(this.Marshaller.LoadData, newTypeId, dataset);
        }

        /// <summary>
        /// Asynchronous pair: BeginConfiguration returns the IAsyncResult produced by InvokeBegin,
        /// and EndConfiguration takes that object and completes the call through InvokeEndVoid.
        /// StopCommunication and Release use the same Begin and End scheme.
        /// </summary>
        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(this.Marshaller.BeginConfiguration, progress, callback, asyncState);
        }

        public void EndConfiguration(IAsyncResult asyncResult)
        {
            InvokeEndVoid(this.Marshaller.EndConfiguration, asyncResult);
        }

        public void Run()
        {
            InvokeSynchronousVoid(this.Marshaller.Run);
        }

        /// <summary>
        /// The parent channel and the connect mode go to the marshaller through the same
        /// synchronous helper that Init uses.
        /// </summary>
        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode)
        {
            InvokeSynchronousVoid(this.Marshaller.EnableCommunication, parentCommunicationChannel, onlineConnectMode);
        }

        public void DisableCommunication()
        {
            InvokeSynchronousVoid(this.Marshaller.DisableCommunication);
        }

        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(this.Marshaller.BeginStopCommunication, progress, callback, asyncState);
        }

        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            InvokeEndVoid(this.Marshaller.EndStopCommunication, asyncResult);
        }

        /// <summary>
        /// deleteInstance comes before the progress, callback and state arguments, matching the
        /// order of the marshaller's BeginRelease.
        /// </summary>
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(this.Marshaller.BeginRelease, deleteInstance, progress, callback, asyncState);
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            InvokeEndVoid(this.Marshaller.EndRelease, asyncResult);
        }

        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId)
        {
            // A null marshaller means the driver does not support the role, and null is returned.
            var remote = this.Marshaller.GetDtmRoleAccess(ParameterCarrierFactory.Create(roleId));
            if (remote != null)
            {
                // Each call wraps the returned role marshaller in a new DtmRoleAccessProxy, so the
                // caller gets an IDtmRoleAccess whose members also cross the boundary.
                return new DtmRoleAccessProxy(remote);
            }

            return null;
        }

        /// <summary>
        /// Target of the marshaller subscription made in the ActiveTypeChanged add accessor. Both
        /// carriers are unwrapped with SafeGet and passed to the local handlers. If every local
        /// handler was removed before this check runs, nothing is raised.
        /// </summary>
        private void RaiseActiveTypeChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<TypeInfo> newType)
        {
            if (_activeTypeChangedEventHandler != null)
            {
                _activeTypeChangedEventHandler(this.SafeGet(dtmSystemTag), this.SafeGet(newType));
            }
        }
        /// <summary>
        /// Multicast list of local handlers. Null means there is no subscriber and, under the add
        /// and remove logic above, no subscription on the marshaller.
        /// </summary>
        private ActiveTypeChangedEventHandler _activeTypeChangedEventHandler;

        private void RaiseOnlineStateChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<OnlineState> onlineState, ParameterCarrier<CommunicationError> error)
        {
            if (_onlineStateChangedEventHandler != null)
            {
                // All three carriers, including the communication error, are unwrapped before the
                // local handlers run.
                _onlineStateChangedEventHandler(this.SafeGet(dtmSystemTag), this.SafeGet(onlineState), this.SafeGet(error));
            }
        }

        /// <summary>
        /// Local handler list for OnlineStateChanged; whether it is null decides whether the
        /// marshaller subscription exists.
        /// </summary>
        private OnlineStateChangedEventHandler _onlineStateChangedEventHandler;

        private void RaiseDeviceTypeCheckFinished(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<DeviceTypeCheckResult> checkResult)
        {
            if (_deviceTypeCheckFinishedEventHandler != null)
            {
                // The check result and the DTM tag are unwrapped from their carriers in the same
                // way as for the other events.
                _deviceTypeCheckFinishedEventHandler(this.SafeGet(dtmSystemTag), this.SafeGet(checkResult));
            }
        }
        /// <summary>
        /// Local handler list for DeviceTypeCheckFinished; when it is null, the marshaller has no
        /// subscription from this proxy.
        /// </summary>
        private DeviceTypeCheckFinishedEventHandler _deviceTypeCheckFinishedEventHandler;

        private void RaiseCommunicationInProgressChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<bool> isCommunicating)
        {
            if (_communicationInProgressChangedEventHandler != null)
            {
                // The bool flag arrives wrapped in a carrier like every other argument and is
                // unwrapped with SafeGet.
                _communicationInProgressChangedEventHandler(this.SafeGet(dtmSystemTag), this.SafeGet(isCommunicating));
            }
        }
        /// <summary>
        /// Local handler list for CommunicationInProgressChanged, managed by the same first-added
        /// and last-removed rule.
        /// </summary>
        private CommunicationInProgressChangedEventHandler _communicationInProgressChangedEventHandler;
    }
}
