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

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDtm.
    /// </summary>
    internal class DtmInteractor : RootInteractor<IDtm>, IDtm
    {
#region IDtm Members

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
            WrappedObject.OnlineStateChanged += new OnlineStateChangedEventHandler(InvokeOnlineStateChanged);
            WrappedObject.CommunicationInProgressChanged += new CommunicationInProgressChangedEventHandler(InvokeCommunicationInProgressChanged);
        }

        protected override void RemoveEventHandlers()
        {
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
    }
}
