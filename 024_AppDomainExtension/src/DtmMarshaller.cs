/*
 * Adapts a Cynorix.Dtm.IDtm held in RealObject to IDtmRemoteable. Each sub-object property builds
 * a fresh marshaller around the real sub-object on every read, or returns null. Plain values go
 * out in ParameterCarrier wrappers and come in unwrapped by SafeGet. Four events are relayed by
 * hooking a private Raise method to the real event only while at least one remote handler is
 * attached, and that Raise method rewraps each argument in a carrier. Methods are forwarded
 * through the base helpers, and every Begin call returns a carrier that the matching End call
 * takes.
 */
#pragma warning disable 1591
namespace AppDomainExtension
{
	internal class DtmMarshaller : AppDomainExtension.Marshaller.MarshallerBase<Cynorix.Dtm.IDtm>, System.IDisposable, IDtmRemoteable
	{
		internal DtmMarshaller(Cynorix.Dtm.IDtm realObject) : base(realObject)
		{
		}

		/// <summary>
		/// Remote handlers for ActiveTypeChanged. Null means none are attached, and the accessors
		/// below keep it so that RaiseActiveTypeChanged is then also not subscribed to the real
		/// object.
		/// </summary>
		private ActiveTypeChangedEventHandlerRemoteable _activeTypeChangedEventHandlerRemoteable;
		public event ActiveTypeChangedEventHandlerRemoteable ActiveTypeChanged {
			add {
				// Only the first handler subscribes RaiseActiveTypeChanged, so the real object
				// carries one subscription however many remote handlers exist. Adding A then B
				// subscribes once and only combines B into the field.
				if(_activeTypeChangedEventHandlerRemoteable == null){RealObject.ActiveTypeChanged += RaiseActiveTypeChanged;}
				_activeTypeChangedEventHandlerRemoteable += value;
			}
			remove {
				_activeTypeChangedEventHandlerRemoteable -= value;
				// Unsubscribe once the last handler is gone. With A and B attached, removing A
				// keeps the relay, while removing B empties the field and detaches it from the
				// real event.
				if(_activeTypeChangedEventHandlerRemoteable == null){RealObject.ActiveTypeChanged -= RaiseActiveTypeChanged;}
			}
		}

		public IDtmInformationRemoteable DtmInformation {
			get
			{
				// The real property is read twice, once for the null test and once for the
				// wrapper. Every read of this property yields a new DtmInformationMarshaller, so
				// two reads never return the same instance.
				return RealObject.DtmInformation != null ? new DtmInformationMarshaller(RealObject.DtmInformation): null;
			}
		}

		public IDtmUiMessagingRemoteable DtmUiMessaging {
			get
			{
				return RealObject.DtmUiMessaging != null ? new DtmUiMessagingMarshaller(RealObject.DtmUiMessaging): null;
			}
		}

		public IHardwareInformationRemoteable HardwareInformation {
			get
			{
				return RealObject.HardwareInformation != null ? new HardwareInformationMarshaller(RealObject.HardwareInformation): null;
			}
		}

		public IOnlineOperationRemoteable OnlineOperations {
			get
			{
				return RealObject.OnlineOperations != null ? new OnlineOperationMarshaller(RealObject.OnlineOperations): null;
			}
		}

		public IChannelsRemoteable Channels {
			get
			{
				return RealObject.Channels != null ? new ChannelsMarshaller(RealObject.Channels): null;
			}
		}

		public IDeviceDataRemoteable DeviceData {
			get
			{
				return RealObject.DeviceData != null ? new DeviceDataMarshaller(RealObject.DeviceData): null;
			}
		}

		public IInstanceDataRemoteable InstanceData {
			get
			{
				return RealObject.InstanceData != null ? new InstanceDataMarshaller(RealObject.InstanceData): null;
			}
		}

		public IFunctionRemoteable Functions {
			get
			{
				return RealObject.Functions != null ? new FunctionMarshaller(RealObject.Functions): null;
			}
		}

		public ICommandFunctionRemoteable CommandFunction {
			get
			{
				return RealObject.CommandFunction != null ? new CommandFunctionMarshaller(RealObject.CommandFunction): null;
			}
		}

		public INetworkDataRemoteable NetworkData {
			get
			{
				return RealObject.NetworkData != null ? new NetworkDataMarshaller(RealObject.NetworkData): null;
			}
		}

		public IProcessDataRemoteable ProcessData {
			get
			{
				return RealObject.ProcessData != null ? new ProcessDataMarshaller(RealObject.ProcessData): null;
			}
		}

		public IProcessImageRemoteable ProcessImage {
			get
			{
				return RealObject.ProcessImage != null ? new ProcessImageMarshaller(RealObject.ProcessImage): null;
			}
		}

		public IChildDtmEventsRemoteable ChildDtmEvents {
			get
			{
				return RealObject.ChildDtmEvents != null ? new ChildDtmEventsMarshaller(RealObject.ChildDtmEvents): null;
			}
		}

		public IComparisonRemoteable Comparison {
			get
			{
				return RealObject.Comparison != null ? new ComparisonMarshaller(RealObject.Comparison): null;
			}
		}

		public IReportingRemoteable Reporting {
			get
			{
				return RealObject.Reporting != null ? new ReportingMarshaller(RealObject.Reporting): null;
			}
		}

		public INetworkInfoValidationRemoteable NetworkInfoValidation {
			get
			{
				return RealObject.NetworkInfoValidation != null ? new NetworkInfoValidationMarshaller(RealObject.NetworkInfoValidation): null;
			}
		}


		/// <summary>
		/// Same add/remove pattern as ActiveTypeChanged: the real event is subscribed with the
		/// first remote handler and released with the last.
		/// </summary>
		private OnlineStateChangedEventHandlerRemoteable _onlineStateChangedEventHandlerRemoteable;
		public event OnlineStateChangedEventHandlerRemoteable OnlineStateChanged {
			add {
				if(_onlineStateChangedEventHandlerRemoteable == null){RealObject.OnlineStateChanged += RaiseOnlineStateChanged;}
				_onlineStateChangedEventHandlerRemoteable += value;
			}
			remove {
				_onlineStateChangedEventHandlerRemoteable -= value;
				if(_onlineStateChangedEventHandlerRemoteable == null){RealObject.OnlineStateChanged -= RaiseOnlineStateChanged;}
			}
		}

		public IPortsRemoteable Ports {
			get
			{
				return RealObject.Ports != null ? new PortsMarshaller(RealObject.Ports): null;
			}
		}

		public IDtmMessagingRemoteable DtmMessaging {
			get
			{
				return RealObject.DtmMessaging != null ? new DtmMessagingMarshaller(RealObject.DtmMessaging): null;
			}
		}

		public IInstanceCustomConfigurationRemoteable InstanceCustomConfiguration {
			get
			{
				return RealObject.InstanceCustomConfiguration != null ? new InstanceCustomConfigurationMarshaller(RealObject.InstanceCustomConfiguration): null;
			}
		}

		public IDeviceCustomConfigurationRemoteable DeviceCustomConfiguration {
			get
			{
				return RealObject.DeviceCustomConfiguration != null ? new DeviceCustomConfigurationMarshaller(RealObject.DeviceCustomConfiguration): null;
			}
		}


		private DeviceTypeCheckFinishedEventHandlerRemoteable _deviceTypeCheckFinishedEventHandlerRemoteable;
		public event DeviceTypeCheckFinishedEventHandlerRemoteable DeviceTypeCheckFinished {
			add {
				if(_deviceTypeCheckFinishedEventHandlerRemoteable == null){RealObject.DeviceTypeCheckFinished += RaiseDeviceTypeCheckFinished;}
				_deviceTypeCheckFinishedEventHandlerRemoteable += value;
			}
			remove {
				_deviceTypeCheckFinishedEventHandlerRemoteable -= value;
				if(_deviceTypeCheckFinishedEventHandlerRemoteable == null){RealObject.DeviceTypeCheckFinished -= RaiseDeviceTypeCheckFinished;}
			}
		}

		/// <summary>
		/// Again the relay stays attached to the real event exactly while this field is non-null.
		/// </summary>
		private CommunicationInProgressChangedEventHandlerRemoteable _communicationInProgressChangedEventHandlerRemoteable;
		public event CommunicationInProgressChangedEventHandlerRemoteable CommunicationInProgressChanged {
			add {
				if(_communicationInProgressChangedEventHandlerRemoteable == null){RealObject.CommunicationInProgressChanged += RaiseCommunicationInProgressChanged;}
				_communicationInProgressChangedEventHandlerRemoteable += value;
			}
			remove {
				_communicationInProgressChangedEventHandlerRemoteable -= value;
				if(_communicationInProgressChangedEventHandlerRemoteable == null){RealObject.CommunicationInProgressChanged -= RaiseCommunicationInProgressChanged;}
			}
		}

		/// <summary>
		/// Read-only values are wrapped by ParameterCarrierFactory.Create, so the caller receives a
		/// carrier rather than the raw value.
		/// </summary>
		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Version> FdtVersion {
			get
			{
				return AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<System.Version>(RealObject.FdtVersion);
			}
		}

		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> DtmSystemTag {
			get
			{
				return AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<System.Guid>(RealObject.DtmSystemTag);
			}
		}

		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> DtmSystemGuiLabel {
			get
			{
				return AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<string>(RealObject.DtmSystemGuiLabel);
			}
			set{
				// SafeGet takes the value out of the incoming carrier before it is assigned to the
				// real object, the reverse of what the getter does.
				RealObject.DtmSystemGuiLabel = SafeGet(value);
			}
		}


		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> ActiveType {
			get
			{
				return AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Cynorix.Dtm.TypeInfo>(RealObject.ActiveType);
			}
		}

		public AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.Frame.TraceEventType> TraceLevel {
			get
			{
				return AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Fdt.Frame.TraceEventType>(RealObject.TraceLevel);
			}
			set{
				// The trace level is unwrapped the same way before it reaches the real object.
				RealObject.TraceLevel = SafeGet(value);
			}
		}

		/// <summary>
		/// RealObject is disposed only if it implements IDisposable; otherwise the call does
		/// nothing.
		/// </summary>
		public void Dispose()
		{
			System.IDisposable disposable  = RealObject as System.IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		private void RaiseActiveTypeChanged(System.Guid dtmSystemTag, Cynorix.Dtm.TypeInfo newType)
		{
			// The field is null when no remote handler is attached. Invoking a null delegate would
			// throw NullReferenceException, so the relay then does nothing.
			if (_activeTypeChangedEventHandlerRemoteable != null)
			{
				// Each argument is wrapped separately with ParameterCarrierFactory.Create to fit
				// the carrier-typed signature of the remote handler.
				_activeTypeChangedEventHandlerRemoteable(AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<System.Guid> (dtmSystemTag), AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Cynorix.Dtm.TypeInfo> (newType));
			}
		}
		private void RaiseOnlineStateChanged(System.Guid dtmSystemTag, Cynorix.Dtm.OnlineState onlineState, Cynorix.Communication.CommunicationError error)
		{
			if (_onlineStateChangedEventHandlerRemoteable != null)
			{
				// The CommunicationError is wrapped like the simple values, so remote handlers get
				// three carriers in the real event's argument order.
				_onlineStateChangedEventHandlerRemoteable(AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<System.Guid> (dtmSystemTag), AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Cynorix.Dtm.OnlineState> (onlineState), AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Cynorix.Communication.CommunicationError> (error));
			}
		}
		private void RaiseDeviceTypeCheckFinished(System.Guid dtmSystemTag, Cynorix.Dtm.DeviceTypeCheckResult checkResult)
		{
			if (_deviceTypeCheckFinishedEventHandlerRemoteable != null)
			{
				_deviceTypeCheckFinishedEventHandlerRemoteable(AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<System.Guid> (dtmSystemTag), AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<Cynorix.Dtm.DeviceTypeCheckResult> (checkResult));
			}
		}
		private void RaiseCommunicationInProgressChanged(System.Guid dtmSystemTag, bool isCommunicating)
		{
			if (_communicationInProgressChangedEventHandlerRemoteable != null)
			{
				_communicationInProgressChangedEventHandlerRemoteable(AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<System.Guid> (dtmSystemTag), AppDomainExtension.Carriers.Parameter.ParameterCarrierFactory.Create<bool> (isCommunicating));
			}
		}
		public void Init(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmRootPath, AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmInitData, AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.UserInfo> userInfo, IFrameRemoteable frame)
		{
			// The five-argument Action from AppDomainExtension.Marshaller binds RealObject.Init.
			// The carriers and the IFrameRemoteable are passed as given, so turning them into the
			// string, Guid, UserInfo and IFrame that the real method takes is left to
			// InvokeSynchronousVoid.
			InvokeSynchronousVoid(new AppDomainExtension.Marshaller.Action<string, string, System.Guid, Fdt.UserInfo, Fdt.Frame.IFrame>(RealObject.Init), dtmRootPath, dtmInitData, dtmSystemTag, userInfo, frame);
		}

		public void InitData(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> typeId, IDatasetRemoteable dataset)
		{
			InvokeSynchronousVoid(new System.Action<System.Guid, Fdt.Frame.Storage.IDataset>(RealObject.InitData), typeId, dataset);
		}

		public void LoadData(IDatasetRemoteable dataset, AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> isCloned, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes>> newChildTopology)
		{
			// RealObject.LoadData is overloaded. The explicit System.Action type is what selects
			// the overload taking dataset, clone flag and topology list.
			InvokeSynchronousVoid(new System.Action<Fdt.Frame.Storage.IDataset, bool, Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes>>(RealObject.LoadData), dataset, isCloned, newChildTopology);
		}

		public void LoadData(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> newTypeId, IDatasetRemoteable dataset)
		{
			// Here the explicit delegate type selects the two-parameter overload, type id then
			// dataset.
			InvokeSynchronousVoid(new System.Action<System.Guid, Fdt.Frame.Storage.IDataset>(RealObject.LoadData), newTypeId, dataset);
		}

		public AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginConfiguration(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState)
		{
			// The returned CalleAsyncResultCarrier identifies this configuration run and is the
			// argument EndConfiguration expects.
			return InvokeBegin(RealObject.BeginConfiguration, progress, callback, asyncState);
		}

		public void EndConfiguration(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult)
		{
			// InvokeEndVoid completes the real EndConfiguration for the given carrier. The real
			// method returns nothing, so neither does this one.
			InvokeEndVoid(RealObject.EndConfiguration, asyncResult);
		}

		public void Run()
		{
			// Run takes no arguments, so its method group goes straight to the helper without an
			// explicit delegate type.
			InvokeSynchronousVoid(RealObject.Run);
		}

		public void EnableCommunication(ICommunicationChannelProxyRemoteable parentCommunicationChannel, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.ConnectMode> onlineConnectMode)
		{
			// The connection mode arrives in a carrier and the parent channel as a remote proxy,
			// and both are handed on with the real EnableCommunication.
			InvokeSynchronousVoid(new System.Action<Fdt.Frame.ICommunicationChannelProxy, Cynorix.Dtm.ConnectMode>(RealObject.EnableCommunication), parentCommunicationChannel, onlineConnectMode);
		}

		public void DisableCommunication()
		{
			InvokeSynchronousVoid(RealObject.DisableCommunication);
		}

		public AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginStopCommunication(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState)
		{
			return InvokeBegin(RealObject.BeginStopCommunication, progress, callback, asyncState);
		}

		public void EndStopCommunication(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult)
		{
			InvokeEndVoid(RealObject.EndStopCommunication, asyncResult);
		}

		public AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginRelease(AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> deleteInstance, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState)
		{
			// deleteInstance is passed ahead of the progress, callback and state holders, as the
			// first argument InvokeBegin forwards.
			return InvokeBegin(RealObject.BeginRelease, deleteInstance, progress, callback, asyncState);
		}

		public void EndRelease(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult)
		{
			// Takes the carrier that BeginRelease returned.
			InvokeEndVoid(RealObject.EndRelease, asyncResult);
		}

		public IDtmRoleAccessRemoteable GetDtmRoleAccess(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> roleId)
		{
			// Like the properties, a null role access stays null instead of becoming a wrapper
			// around null.
			var roleAccess = RealObject.GetDtmRoleAccess(SafeGet(roleId));
			return roleAccess != null ? new DtmRoleAccessMarshaller(roleAccess): null;
		}

	}
}
#pragma warning restore 1591
