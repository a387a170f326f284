/*
 * Exposes an IDtm by routing each of its property reads and writes, method calls and events
 * through interactors that InfrastructureService creates on every access. The wrapped DTM is
 * reached only through WrappedObject. Asynchronous pairs return a call interactor from Begin and
 * expect that handle back in the matching End, which disposes it. Four events raised by the
 * wrapped DTM are relayed: AddEventHandlers subscribes private Invoke methods, each of which
 * re-raises the same-named public event through an event interactor, and RemoveEventHandlers
 * detaches them. Disposal is forwarded to the wrapped object when it is IDisposable.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtm.
    /// </summary>
    internal class DtmInteractor : RootInteractor<IDtm>, IDtm
    {
#region IDtm Members
        public TypeInfo ActiveType
        {
            // Each read creates a new property interactor. The string literal repeats the property
            // name and is not checked by the compiler, so renaming this or any property below
            // means updating its literal by hand.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<TypeInfo>("ActiveType", () => WrappedObject.ActiveType); }
        }

        /// <summary>
        /// This field-like event is raised only by InvokeActiveTypeChanged, which runs once
        /// AddEventHandlers has subscribed it to the wrapped DTM's own ActiveTypeChanged.
        /// </summary>
        public event ActiveTypeChangedEventHandler ActiveTypeChanged;

        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // BeginXyzPa receives the wrapped BeginStopCommunication as a method group, with the
            // same progress, callback and state that configured the interactor. The interactor is
            // returned as the IAsyncResult, so EndStopCommunication must be given this object.
            interactor.BeginXyzPa(WrappedObject.BeginStopCommunication, progress, callback, asyncState);
            return interactor;
        }

        public IChannels Channels
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IChannels>("Channels", () => WrappedObject.Channels); }
        }

        public IChildDtmEvents ChildDtmEvents
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IChildDtmEvents>("ChildDtmEvents", () => WrappedObject.ChildDtmEvents); }
        }

        public ICommandFunction CommandFunction
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<ICommandFunction>("CommandFunction", () => WrappedObject.CommandFunction); }
        }

        public IComparison Comparison
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IComparison>("Comparison", () => WrappedObject.Comparison); }
        }

        public IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDeviceCustomConfiguration>("DeviceCustomConfiguration", () => WrappedObject.DeviceCustomConfiguration); }
        }

        public IDeviceData DeviceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDeviceData>("DeviceData", () => WrappedObject.DeviceData); }
        }

        /// <summary>
        /// Relayed by InvokeDeviceTypeCheckFinished, so subscribers see the arguments the wrapped
        /// DTM passed.
        /// </summary>
        public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;

        public IDtmMessaging DtmMessaging
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDtmMessaging>("DtmMessaging", () => WrappedObject.DtmMessaging); }
        }

        public IDtmUiMessaging DtmUiMessaging
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDtmUiMessaging>("DtmUiMessaging", () => WrappedObject.DtmUiMessaging); }
        }

        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode)
        {
            // MethodCall takes two type arguments and no result type here, matching the void,
            // two-parameter EnableCommunication.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<ICommunicationChannelProxy, ConnectMode>(WrappedObject.EnableCommunication, parentCommunicationChannel, onlineConnectMode);
        }

        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            // CheckAsyncResult recovers an IAsyncCallInteractor from the caller's handle.
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // EndStopCommunication returns nothing, so the non-generic EndXyz is used. The
            // interactor is disposed only after it returns.
            interactor.EndXyz(WrappedObject.EndStopCommunication);
            interactor.Dispose();
        }

        public IFunction Functions
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IFunction>("Functions", () => WrappedObject.Functions); }
        }

        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, IDtmRoleAccess>(WrappedObject.GetDtmRoleAccess, roleId);
        }

        public IHardwareInformation HardwareInformation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IHardwareInformation>("HardwareInformation", () => WrappedObject.HardwareInformation); }
        }

        public void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, UserInfo userInfo, IFrame frame)
        {
            // The five type arguments follow Init's parameters in order. dtmRootPath and
            // dtmInitData are both strings, so swapping them here would still compile, and the
            // arguments must stay in Init's parameter order.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, Guid, UserInfo, IFrame>(WrappedObject.Init, dtmRootPath, dtmInitData, dtmSystemTag, userInfo, frame);
        }

        public void InitData(Guid typeId, IDataset dataset)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, IDataset>(WrappedObject.InitData, typeId, dataset);
        }

        public IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IInstanceCustomConfiguration>("InstanceCustomConfiguration", () => WrappedObject.InstanceCustomConfiguration); }
        }

        public IInstanceData InstanceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IInstanceData>("InstanceData", () => WrappedObject.InstanceData); }
        }

        public void LoadData(IDataset dataset, bool isCloned, FdtList<ChangedTopologyNodes> newChildTopology)
        {
            // LoadData is overloaded. The type arguments <IDataset, bool,
            // FdtList<ChangedTopologyNodes>> pick this three-parameter overload out of the
            // WrappedObject.LoadData method group.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<IDataset, bool, FdtList<ChangedTopologyNodes>>(WrappedObject.LoadData, dataset, isCloned, newChildTopology);
        }

        public void LoadData(Guid newTypeId, IDataset dataset)
        {
            // Here <Guid, IDataset> selects the two-parameter overload instead. InitData's call
            // above uses the same type arguments but targets a different method.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, IDataset>(WrappedObject.LoadData, newTypeId, dataset);
        }

        public INetworkData NetworkData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<INetworkData>("NetworkData", () => WrappedObject.NetworkData); }
        }

        public INetworkInfoValidation NetworkInfoValidation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<INetworkInfoValidation>("NetworkInfoValidation", () => WrappedObject.NetworkInfoValidation); }
        }

        public IOnlineOperation OnlineOperations
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IOnlineOperation>("OnlineOperations", () => WrappedObject.OnlineOperations); }
        }

        public IPorts Ports
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IPorts>("Ports", () => WrappedObject.Ports); }
        }

        public IProcessData ProcessData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IProcessData>("ProcessData", () => WrappedObject.ProcessData); }
        }

        public IProcessImage ProcessImage
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IProcessImage>("ProcessImage", () => WrappedObject.ProcessImage); }
        }

        public IReporting Reporting
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IReporting>("Reporting", () => WrappedObject.Reporting); }
        }

        public TraceEventType TraceLevel
        {
            // The getter and the setter each build their own property interactor; no interactor is
            // shared between them.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<TraceEventType>("TraceLevel", () => WrappedObject.TraceLevel); }
            // The assignment is wrapped in a lambda and handed to PropertySet with the incoming
            // value, so the wrapped TraceLevel changes only when that lambda is invoked.
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<TraceEventType>("TraceLevel", v => WrappedObject.TraceLevel = v, value); }
        }


        public Version FdtVersion
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Version>("FdtVersion", () => WrappedObject.FdtVersion); }
        }

        public Guid DtmSystemTag
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Guid>("DtmSystemTag", () => WrappedObject.DtmSystemTag); }
        }

        public string DtmSystemGuiLabel
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>("DtmSystemGuiLabel", () => WrappedObject.DtmSystemGuiLabel); }
            // Uses the same deferred assignment as TraceLevel. This interactor exposes a setter
            // for the label, while DtmProxyInteractor's label is read-only.
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<string>("DtmSystemGuiLabel", v => WrappedObject.DtmSystemGuiLabel = v, value); }
        }

        public IDtmInformation DtmInformation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDtmInformation>("DtmInformation", () => WrappedObject.DtmInformation); }
        }

        /// <summary>
        /// Relayed by InvokeOnlineStateChanged with the DTM's system tag, the new OnlineState and a
        /// CommunicationError.
        /// </summary>
        public event OnlineStateChangedEventHandler OnlineStateChanged;

        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // Follows the same Begin pattern: the returned interactor is the handle that
            // EndConfiguration must receive.
            interactor.BeginXyzPa(WrappedObject.BeginConfiguration, progress, callback, asyncState);
            return interactor;
        }

        public void EndConfiguration(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndConfiguration);
            interactor.Dispose();
        }

        public void Run()
        {
            // Uses the parameterless, void MethodCall overload, as DisableCommunication does.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Run);
        }

        public void DisableCommunication()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.DisableCommunication);
        }

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // deleteInstance is the only typed argument, so BeginXyzPa<bool> takes it ahead of the
            // progress, callback and state.
            interactor.BeginXyzPa<bool>(WrappedObject.BeginRelease, deleteInstance, progress, callback, asyncState);
            return interactor;
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // EndRelease returns nothing, so the non-generic EndXyz is used and the interactor is
            // disposed straight after it.
            interactor.EndXyz(WrappedObject.EndRelease);
            interactor.Dispose();
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Each Invoke method has the signature of its event's delegate. These subscriptions
            // are what make the four public events fire at all.
            WrappedObject.ActiveTypeChanged += new ActiveTypeChangedEventHandler(InvokeActiveTypeChanged);
            WrappedObject.DeviceTypeCheckFinished += new DeviceTypeCheckFinishedEventHandler(InvokeDeviceTypeCheckFinished);
            WrappedObject.OnlineStateChanged += new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
            WrappedObject.CommunicationInProgressChanged += new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
        }

        protected override void RemoveEventHandlers()
        {
            // A new delegate over the same target and method compares equal to the one added
            // earlier, so -= removes the subscription made in AddEventHandlers even though it is a
            // different delegate instance.
            WrappedObject.ActiveTypeChanged -= new ActiveTypeChangedEventHandler(InvokeActiveTypeChanged);
            WrappedObject.DeviceTypeCheckFinished -= new DeviceTypeCheckFinishedEventHandler(InvokeDeviceTypeCheckFinished);
            WrappedObject.OnlineStateChanged -= new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
            WrappedObject.CommunicationInProgressChanged -= new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
        }

        /// <summary>
        /// Disposing the interactor disposes the wrapped object too, when it is disposable.
        /// </summary>
        protected override void Dispose()
        {
            // For a wrapped DTM that does not implement IDisposable, the as-cast yields null
            // instead of throwing, and Dispose then does nothing.
            var disposable = WrappedObject as IDisposable;
            if (disposable != null)
            {
                // Dispose goes through a synchronous call interactor, like any other forwarded
                // method call.
                InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(disposable.Dispose);
            }
        }
        #endregion
        #region event invocation methods

        private void InvokeOnlineStateChanged(Guid dtmSystemTag, OnlineState onlineState, CommunicationError error)
        {
            // The event's current delegate is read here and handed to EventInvoke with the event
            // name. When nobody has subscribed, that delegate is null.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, OnlineState, CommunicationError>("OnlineStateChanged", OnlineStateChanged, dtmSystemTag, onlineState, error);
        }

        private void InvokeCommunicationInProgressChanged(Guid dtmSystemTag, bool isCommunicating)
        {
            // Passes the wrapped DTM's tag and communicating flag on unchanged.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, bool>("CommunicationInProgressChanged", CommunicationInProgressChanged, dtmSystemTag, isCommunicating);
        }
        #endregion
        #region IDtm event invocation

        private void InvokeActiveTypeChanged(Guid dtmSystemTag, TypeInfo newType)
        {
            // Passes the new TypeInfo on as it was raised; it is not compared with ActiveType.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, TypeInfo>("ActiveTypeChanged", ActiveTypeChanged, dtmSystemTag, newType);
        }

        private void InvokeDeviceTypeCheckFinished(Guid dtmSystemTag, DeviceTypeCheckResult checkResult)
        {
            // The string names the public event and is not checked against it by the compiler.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, DeviceTypeCheckResult>("DeviceTypeCheckFinished", DeviceTypeCheckFinished, dtmSystemTag, checkResult);
        }

        #endregion
    }
}
