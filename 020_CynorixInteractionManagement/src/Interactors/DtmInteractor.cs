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

using System.Collections.Generic;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame.AuditTrail;
namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtm.
    /// </summary>
    internal class DtmInteractor : RootInteractor<IDtm>, IDtm
    {
#region IDtm Members
        public Cynorix.Dtm.TypeInfo ActiveType
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.TypeInfo>("ActiveType", () => WrappedObject.ActiveType); }
        }

        public event Cynorix.Dtm.ActiveTypeChangedEventHandler ActiveTypeChanged;

        public IAsyncResult BeginStopCommunication(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa(WrappedObject.BeginStopCommunication, progress, callback, asyncState);
            return interactor;
        }

        public Cynorix.Dtm.Channels.IChannels Channels
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Channels.IChannels>("Channels", () => WrappedObject.Channels); }
        }

        public Cynorix.Dtm.IChildDtmEvents ChildDtmEvents
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IChildDtmEvents>("ChildDtmEvents", () => WrappedObject.ChildDtmEvents); }
        }

        public Cynorix.Dtm.Functions.ICommandFunction CommandFunction
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Functions.ICommandFunction>("CommandFunction", () => WrappedObject.CommandFunction); }
        }

        public Cynorix.Dtm.IComparison Comparison
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IComparison>("Comparison", () => WrappedObject.Comparison); }
        }

        public Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration DeviceCustomConfiguration
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration>("DeviceCustomConfiguration", () => WrappedObject.DeviceCustomConfiguration); }
        }

        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.DataAccess.IDeviceData>("DeviceData", () => WrappedObject.DeviceData); }
        }

        public event Cynorix.Dtm.DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;

        public Cynorix.Dtm.IDtmMessaging DtmMessaging
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IDtmMessaging>("DtmMessaging", () => WrappedObject.DtmMessaging); }
        }

        public Cynorix.Dtm.IDtmUiMessaging DtmUiMessaging
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IDtmUiMessaging>("DtmUiMessaging", () => WrappedObject.DtmUiMessaging); }
        }

        public void EnableCommunication(Fdt.Frame.ICommunicationChannelProxy parentCommunicationChannel, Cynorix.Dtm.ConnectMode onlineConnectMode)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Fdt.Frame.ICommunicationChannelProxy, Cynorix.Dtm.ConnectMode>(WrappedObject.EnableCommunication, parentCommunicationChannel, onlineConnectMode);
        }

        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndStopCommunication);
            interactor.Dispose();
        }

        public Cynorix.Dtm.Functions.IFunction Functions
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Functions.IFunction>("Functions", () => WrappedObject.Functions); }
        }

        public Cynorix.Dtm.IDtmRoleAccess GetDtmRoleAccess(Guid roleId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, Cynorix.Dtm.IDtmRoleAccess>(WrappedObject.GetDtmRoleAccess, roleId);
        }

        public Cynorix.Dtm.IHardwareInformation HardwareInformation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IHardwareInformation>("HardwareInformation", () => WrappedObject.HardwareInformation); }
        }

        public void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, Fdt.UserInfo userInfo, Fdt.Frame.IFrame frame)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(() => WrappedObject.Init(dtmRootPath, dtmInitData, dtmSystemTag, userInfo, frame));
        }

        public void InitData(Guid typeId, Fdt.Frame.Storage.IDataset dataset)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, Fdt.Frame.Storage.IDataset>(WrappedObject.InitData, typeId, dataset);
        }

        public Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration InstanceCustomConfiguration
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration>("InstanceCustomConfiguration", () => WrappedObject.InstanceCustomConfiguration); }
        }

        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.DataAccess.IInstanceData>("InstanceData", () => WrappedObject.InstanceData); }
        }

        public void LoadData(Fdt.Frame.Storage.IDataset dataset, bool isCloned, Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Fdt.Frame.Storage.IDataset, bool, Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes>>(WrappedObject.LoadData, dataset, isCloned, newChildTopology);
        }

        public void LoadData(Guid newTypeId, Fdt.Frame.Storage.IDataset dataset)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, Fdt.Frame.Storage.IDataset>(WrappedObject.LoadData, newTypeId, dataset);
        }

        public Cynorix.Dtm.Network.INetworkData NetworkData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Network.INetworkData>("NetworkData", () => WrappedObject.NetworkData); }
        }

        public Cynorix.Dtm.INetworkInfoValidation NetworkInfoValidation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.INetworkInfoValidation>("NetworkInfoValidation", () => WrappedObject.NetworkInfoValidation); }
        }

        public Cynorix.Dtm.IOnlineOperation OnlineOperations
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IOnlineOperation>("OnlineOperations", () => WrappedObject.OnlineOperations); }
        }

        public Cynorix.Dtm.Network.IPorts Ports
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Network.IPorts>("Ports", () => WrappedObject.Ports); }
        }

        public Cynorix.Dtm.IO.IProcessData ProcessData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IO.IProcessData>("ProcessData", () => WrappedObject.ProcessData); }
        }

        public Cynorix.Dtm.ProcessImage.IProcessImage ProcessImage
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.ProcessImage.IProcessImage>("ProcessImage", () => WrappedObject.ProcessImage); }
        }

        public Cynorix.Dtm.IReporting Reporting
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IReporting>("Reporting", () => WrappedObject.Reporting); }
        }

        public Fdt.Frame.TraceEventType TraceLevel
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Fdt.Frame.TraceEventType>("TraceLevel", () => WrappedObject.TraceLevel); }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<Fdt.Frame.TraceEventType>("TraceLevel", v => WrappedObject.TraceLevel = v, value); }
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
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<string>("DtmSystemGuiLabel", v => WrappedObject.DtmSystemGuiLabel = v, value); }
        }

        public IDtmInformation DtmInformation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDtmInformation>("DtmInformation", () => WrappedObject.DtmInformation); }
        }

        public event OnlineStateChangedEventHandler OnlineStateChanged;

        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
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
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Run);
        }

        public void DisableCommunication()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.DisableCommunication);
        }

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa<bool>(WrappedObject.BeginRelease, deleteInstance, progress, callback, asyncState);
            return interactor;
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndRelease);
            interactor.Dispose();
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.ActiveTypeChanged += new Cynorix.Dtm.ActiveTypeChangedEventHandler(InvokeActiveTypeChanged);
            WrappedObject.DeviceTypeCheckFinished += new Cynorix.Dtm.DeviceTypeCheckFinishedEventHandler(InvokeDeviceTypeCheckFinished);
            WrappedObject.OnlineStateChanged += new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
            WrappedObject.CommunicationInProgressChanged += new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.ActiveTypeChanged -= new Cynorix.Dtm.ActiveTypeChangedEventHandler(InvokeActiveTypeChanged);
            WrappedObject.DeviceTypeCheckFinished -= new Cynorix.Dtm.DeviceTypeCheckFinishedEventHandler(InvokeDeviceTypeCheckFinished);
            WrappedObject.OnlineStateChanged -= new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
            WrappedObject.CommunicationInProgressChanged -= new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
        }

        /// <summary>
        /// Disposing the interactor disposes the wrapped object too, when it is disposable.
        /// </summary>
        protected override void Dispose()
        {
            var disposable = WrappedObject as IDisposable;
            if (disposable != null)
            {
                InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(disposable.Dispose);
            }
        }
        #endregion
        #region event invocation methods

        private void InvokeOnlineStateChanged(Guid dtmSystemTag, OnlineState onlineState, CommunicationError error)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, OnlineState, CommunicationError>("OnlineStateChanged", OnlineStateChanged, dtmSystemTag, onlineState, error);
        }

        private void InvokeCommunicationInProgressChanged(Guid dtmSystemTag, bool isCommunicating)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, bool>("CommunicationInProgressChanged", CommunicationInProgressChanged, dtmSystemTag, isCommunicating);
        }
        #endregion
            #region IDtm event invocation

        private void InvokeActiveTypeChanged(Guid dtmSystemTag, TypeInfo newType)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, TypeInfo>("ActiveTypeChanged", ActiveTypeChanged, dtmSystemTag, newType);
        }

        private void InvokeDeviceTypeCheckFinished(Guid dtmSystemTag, DeviceTypeCheckResult checkResult)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, DeviceTypeCheckResult>("DeviceTypeCheckFinished", DeviceTypeCheckFinished, dtmSystemTag, checkResult);
        }

        #endregion
    }
}
