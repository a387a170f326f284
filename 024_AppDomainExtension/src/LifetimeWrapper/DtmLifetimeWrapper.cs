/*
 * Presents a DtmProxy as an IDtm and passes every call, property and event on to that proxy.
 * Sub-interface properties put a matching lifetime wrapper around each non-null proxy object they
 * return, so callers only ever receive wrapped objects. Each of the four events keeps its own
 * handler list and hooks a private Raise method to the proxy only while that list is non-empty.
 * Configuration, stop-communication and release follow the Begin/End asynchronous pattern. In that
 * pattern the same IAsyncResult goes from the Begin call to the End call. Dispose disposes the
 * proxy and then raises Disposed.
 */
using System;
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DtmLifetimeWrapper : LifetimeWrapperBase<DtmProxy>, Cynorix.Dtm.IDtm
    {
        /// <summary>
        /// Each of these four fields holds the local handlers for one event. A null field means no
        /// local subscriber, and the Raise method for that event is then not hooked to the proxy.
        /// </summary>
        private Cynorix.Dtm.ActiveTypeChangedEventHandler _activeTypeChangedEventHandler;
		private Cynorix.Dtm.OnlineStateChangedEventHandler _onlineStateChangedEventHandler;
		private Cynorix.Dtm.DeviceTypeCheckFinishedEventHandler _deviceTypeCheckFinishedEventHandler;
		private Cynorix.Dtm.CommunicationInProgressChangedEventHandler _communicationInProgressChangedEventHandler;

        //----------------------------------------------------------------------
        // Event: ActiveTypeChanged
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.ActiveTypeChangedEventHandler ActiveTypeChanged
        {
            // The Raise method is hooked to the proxy only when the list is still empty, before
            // the first handler is stored. Later handlers are only combined locally, so the proxy
            // does not gain one subscription per handler.
            add
            {
                if (_activeTypeChangedEventHandler == null)
                {
                    this.Proxy.ActiveTypeChanged += RaiseActiveTypeChanged;
                }

                _activeTypeChangedEventHandler += value;
            }
            // The handler is removed first, and the proxy hook is dropped only if that leaves the
            // list null. Removing a handler that was never added leaves the list as it was, and
            // the proxy stays hooked.
            remove
            {
                _activeTypeChangedEventHandler -= value;
                if (_activeTypeChangedEventHandler == null)
                {
                    this.Proxy.ActiveTypeChanged -= RaiseActiveTypeChanged;
                }
            }
        }

        //----------------------------------------------------------------------
        // Event: OnlineStateChanged
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.OnlineStateChangedEventHandler OnlineStateChanged
        {
            // Same first-subscriber pattern as ActiveTypeChanged. The proxy's OnlineStateChanged
            // is hooked to RaiseOnlineStateChanged only while the local list is empty.
            add
            {
                if (_onlineStateChangedEventHandler == null)
                {
                    this.Proxy.OnlineStateChanged += RaiseOnlineStateChanged;
                }

                _onlineStateChangedEventHandler += value;
            }
            // The proxy hook is dropped only once the last local handler is gone.
            remove
            {
                _onlineStateChangedEventHandler -= value;
                if (_onlineStateChangedEventHandler == null)
                {
                    this.Proxy.OnlineStateChanged -= RaiseOnlineStateChanged;
                }
            }
        }
        //----------------------------------------------------------------------
        // Event: DeviceTypeCheckFinished
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished
        {
            // The first local handler hooks RaiseDeviceTypeCheckFinished to the proxy. Later
            // handlers are only combined into the field.
            add
            {
                if (_deviceTypeCheckFinishedEventHandler == null)
                {
                    this.Proxy.DeviceTypeCheckFinished += RaiseDeviceTypeCheckFinished;
                }

                _deviceTypeCheckFinishedEventHandler += value;
            }
            // The proxy is unhooked only when the local list becomes null after removal.
            remove
            {
                _deviceTypeCheckFinishedEventHandler -= value;
                if (_deviceTypeCheckFinishedEventHandler == null)
                {
                    this.Proxy.DeviceTypeCheckFinished -= RaiseDeviceTypeCheckFinished;
                }
            }
        }
        //----------------------------------------------------------------------
        // Event: CommunicationInProgressChanged
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.CommunicationInProgressChangedEventHandler CommunicationInProgressChanged
        {
            // The first local handler hooks RaiseCommunicationInProgressChanged to the proxy.
            // Later handlers only join the local list.
            add
            {
                if (_communicationInProgressChangedEventHandler == null)
                {
                    this.Proxy.CommunicationInProgressChanged += RaiseCommunicationInProgressChanged;
                }

                _communicationInProgressChangedEventHandler += value;
            }
            // The proxy hook stays in place until the last local handler has been removed.
            remove
            {
                _communicationInProgressChangedEventHandler -= value;
                if (_communicationInProgressChangedEventHandler == null)
                {
                    this.Proxy.CommunicationInProgressChanged -= RaiseCommunicationInProgressChanged;
                }
            }
        }

        /// <summary>
        /// The proxy is passed to the base class, and every member below reaches it through Proxy.
        /// </summary>
        internal DtmLifetimeWrapper(DtmProxy proxy)
            : base(proxy)
        {
        }

        public Cynorix.Dtm.IDtmInformation DtmInformation
        {
            get
            {
                // Every read creates a new wrapper, so two reads return different objects around
                // the same proxy. A null from the proxy is returned as null. The direct cast
                // throws InvalidCastException if the proxy hands back an object that is not a
                // DtmInformationProxy.
                var value = this.Proxy.DtmInformation;
                return value != null ? new DtmInformationLifetimeWrapper((DtmInformationProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IDtmUiMessaging DtmUiMessaging
        {
            get
            {
                // A new DtmUiMessagingLifetimeWrapper is created on each read, and a null from the
                // proxy stays null.
                var value = this.Proxy.DtmUiMessaging;
                return value != null ? new DtmUiMessagingLifetimeWrapper((DtmUiMessagingProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IHardwareInformation HardwareInformation
        {
            get
            {
                var value = this.Proxy.HardwareInformation;
                return value != null ? new HardwareInformationLifetimeWrapper((HardwareInformationProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IOnlineOperation OnlineOperations
        {
            get
            {
                // Same wrap-or-null pattern. The cast expects the proxy to return an
                // OnlineOperationProxy.
                var value = this.Proxy.OnlineOperations;
                return value != null ? new OnlineOperationLifetimeWrapper((OnlineOperationProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Channels.IChannels Channels
        {
            get
            {
                // Each read of Channels wraps the proxy's object afresh, so the caller should not
                // compare successive results by reference.
                var value = this.Proxy.Channels;
                return value != null ? new ChannelsLifetimeWrapper((ChannelsProxy)value) : null;
            }
        }

        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData
        {
            get
            {
                var value = this.Proxy.DeviceData;
                return value != null ? new DeviceDataLifetimeWrapper((DeviceDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData
        {
            get
            {
                var value = this.Proxy.InstanceData;
                return value != null ? new InstanceDataLifetimeWrapper((InstanceDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Functions.IFunction Functions
        {
            get
            {
                // The FunctionLifetimeWrapper created here keeps its own event handler list.
                // Handlers added to one returned wrapper are not seen by a wrapper from a later
                // read.
                var value = this.Proxy.Functions;
                return value != null ? new FunctionLifetimeWrapper((FunctionProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Functions.ICommandFunction CommandFunction
        {
            get
            {
                var value = this.Proxy.CommandFunction;
                // A null here means the proxy exposes no command function, and callers must check
                // for it.
                return value != null ? new CommandFunctionLifetimeWrapper((CommandFunctionProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Network.INetworkData NetworkData
        {
            get
            {
                var value = this.Proxy.NetworkData;
                return value != null ? new NetworkDataLifetimeWrapper((NetworkDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IO.IProcessData ProcessData
        {
            get
            {
                // As with Functions, each returned ProcessDataLifetimeWrapper keeps its own
                // ProcessDataChanged subscribers.
                var value = this.Proxy.ProcessData;
                return value != null ? new ProcessDataLifetimeWrapper((ProcessDataProxy)value) : null;
            }
        }

        public Cynorix.Dtm.ProcessImage.IProcessImage ProcessImage
        {
            get
            {
                var value = this.Proxy.ProcessImage;
                return value != null ? new ProcessImageLifetimeWrapper((ProcessImageProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IChildDtmEvents ChildDtmEvents
        {
            get
            {
                var value = this.Proxy.ChildDtmEvents;
                return value != null ? new ChildDtmEventsLifetimeWrapper((ChildDtmEventsProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IComparison Comparison
        {
            get
            {
                var value = this.Proxy.Comparison;
                return value != null ? new ComparisonLifetimeWrapper((ComparisonProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IReporting Reporting
        {
            get
            {
                var value = this.Proxy.Reporting;
                return value != null ? new ReportingLifetimeWrapper((ReportingProxy)value) : null;
            }
        }

        public Cynorix.Dtm.INetworkInfoValidation NetworkInfoValidation
        {
            get
            {
                var value = this.Proxy.NetworkInfoValidation;
                return value != null ? new NetworkInfoValidationLifetimeWrapper((NetworkInfoValidationProxy)value) : null;
            }
        }

        public Cynorix.Dtm.Network.IPorts Ports
        {
            get
            {
                var value = this.Proxy.Ports;
                return value != null ? new PortsLifetimeWrapper((PortsProxy)value) : null;
            }
        }

        public Cynorix.Dtm.IDtmMessaging DtmMessaging
        {
            get
            {
                // Wraps the proxy's messaging object in a DtmMessagingLifetimeWrapper, or returns
                // null when the proxy has none.
                var value = this.Proxy.DtmMessaging;
                return value != null ? new DtmMessagingLifetimeWrapper((DtmMessagingProxy)value) : null;
            }
        }

        public Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get
            {
                var value = this.Proxy.InstanceCustomConfiguration;
                return value != null ? new InstanceCustomConfigurationLifetimeWrapper((InstanceCustomConfigurationProxy)value) : null;
            }
        }

        public Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get
            {
                var value = this.Proxy.DeviceCustomConfiguration;
                return value != null ? new DeviceCustomConfigurationLifetimeWrapper((DeviceCustomConfigurationProxy)value) : null;
            }
        }

        public Version FdtVersion
        {
            // Plain values such as the version and the tag are returned as the proxy gives them,
            // with no wrapping.
            get { return this.Proxy.FdtVersion; }
        }

        public Guid DtmSystemTag
        {
            get { return this.Proxy.DtmSystemTag; }
        }

        public string DtmSystemGuiLabel
        {
            get { return this.Proxy.DtmSystemGuiLabel; }
            // The setter writes straight through to the proxy, so a later get reads whatever the
            // proxy keeps.
            set { this.Proxy.DtmSystemGuiLabel = value; }
        }

        public Cynorix.Dtm.TypeInfo ActiveType
        {
            get { return this.Proxy.ActiveType; }
        }

        public Fdt.Frame.TraceEventType TraceLevel
        {
            get { return this.Proxy.TraceLevel; }
            // The trace level is read from and written to the proxy. The wrapper keeps no copy of
            // its own.
            set { this.Proxy.TraceLevel = value; }
        }

        /// <summary>
        /// Raised after the proxy has been disposed, with this wrapper as the sender.
        /// </summary>
        public event EventHandler Disposed;

        public void Dispose()
        {
            // The proxy is disposed before Disposed is raised, so listeners see an already
            // disposed proxy. If the proxy's Dispose throws, the event is not raised. A second
            // call disposes the proxy again and raises the event again.
            this.Proxy.Dispose();
            if (Disposed != null)
            {
                Disposed(this, EventArgs.Empty);
            }
        }

        private void RaiseActiveTypeChanged(Guid dtmSystemTag, Cynorix.Dtm.TypeInfo newType)
        {
            // Forwards the proxy's event to the local handlers, keeping the proxy's dtmSystemTag
            // and newType. The null check covers the moment when the last local handler has been
            // removed.
            if (_activeTypeChangedEventHandler != null)
            {
                _activeTypeChangedEventHandler(dtmSystemTag, newType);
            }
        }

        private void RaiseOnlineStateChanged(Guid dtmSystemTag, Cynorix.Dtm.OnlineState onlineState, Cynorix.Communication.CommunicationError error)
        {
            // The proxy's tag, new online state and communication error are passed on unchanged to
            // every local handler.
            if (_onlineStateChangedEventHandler != null)
            {
                _onlineStateChangedEventHandler(dtmSystemTag, onlineState, error);
            }
        }

        private void RaiseDeviceTypeCheckFinished(System.Guid dtmSystemTag, Cynorix.Dtm.DeviceTypeCheckResult checkResult)
        {
            // Passes the check result from the proxy to the local handlers, or does nothing when
            // none are stored.
            if (_deviceTypeCheckFinishedEventHandler != null)
            {
                _deviceTypeCheckFinishedEventHandler(dtmSystemTag, checkResult);
            }
        }

        private void RaiseCommunicationInProgressChanged(System.Guid dtmSystemTag, bool isCommunicating)
        {
            // Forwards the isCommunicating flag from the proxy to the local handlers.
            if (_communicationInProgressChangedEventHandler != null)
            {
                _communicationInProgressChangedEventHandler(dtmSystemTag, isCommunicating);
            }
        }

        public void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, Fdt.UserInfo userInfo, Fdt.Frame.IFrame frame)
        {
            // All initialization arguments, including the frame, go to the proxy unchanged.
            this.Proxy.Init(dtmRootPath, dtmInitData, dtmSystemTag, userInfo, frame);
        }

        public void InitData(Guid typeId, Fdt.Frame.Storage.IDataset dataset)
        {
            this.Proxy.InitData(typeId, dataset);
        }

        public void LoadData(Fdt.Frame.Storage.IDataset dataset, bool isCloned, Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology)
        {
            // This overload takes a clone flag and the new child topology. The other overload
            // takes a new type id, and both only forward to the proxy.
            this.Proxy.LoadData(dataset, isCloned, newChildTopology);
        }

        public void LoadData(Guid newTypeId, Fdt.Frame.Storage.IDataset dataset)
        {
            this.Proxy.LoadData(newTypeId, dataset);
        }

        public IAsyncResult BeginConfiguration(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The IAsyncResult returned here must later be passed to EndConfiguration. The wrapper
            // does not replace it, so the proxy receives its own object back.
            return this.Proxy.BeginConfiguration(progress, callback, asyncState);
        }

        public void EndConfiguration(IAsyncResult asyncResult)
        {
            this.Proxy.EndConfiguration(asyncResult);
        }

        public void Run()
        {
            this.Proxy.Run();
        }

        public void EnableCommunication(Fdt.Frame.ICommunicationChannelProxy parentCommunicationChannel, Cynorix.Dtm.ConnectMode onlineConnectMode)
        {
            this.Proxy.EnableCommunication(parentCommunicationChannel, onlineConnectMode);
        }

        public void DisableCommunication()
        {
            this.Proxy.DisableCommunication();
        }

        public IAsyncResult BeginStopCommunication(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Starts stopping communication on the proxy. Its result pairs with
            // EndStopCommunication.
            return this.Proxy.BeginStopCommunication(progress, callback, asyncState);
        }

        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            this.Proxy.EndStopCommunication(asyncResult);
        }

        public IAsyncResult BeginRelease(bool deleteInstance, Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The deleteInstance flag goes to the proxy as given. The IAsyncResult returned here
            // is the one EndRelease expects.
            return this.Proxy.BeginRelease(deleteInstance, progress, callback, asyncState);
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            this.Proxy.EndRelease(asyncResult);
        }

        /// <summary>
        /// A new wrapper is created on every call, even for a roleId that was requested before.
        /// A role the DTM does not support stays null.
        /// </summary>
        public Cynorix.Dtm.IDtmRoleAccess GetDtmRoleAccess(Guid roleId)
        {
            var value = this.Proxy.GetDtmRoleAccess(roleId);
            return value != null ? new DtmRoleAccessLifetimeWrapper((DtmRoleAccessProxy)value) : null;
        }
    }
}
