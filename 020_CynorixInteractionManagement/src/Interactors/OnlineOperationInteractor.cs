/*
 * Stands in for an IOnlineOperation object and carries its three asynchronous device operations
 * through IAsyncCallInteractor objects. Begin creates the call interactor with the caller's
 * progress, callback and state, starts the wrapped Begin method through it, and returns it as the
 * IAsyncResult. Cancel and End get it back through CheckAsyncResult, and End disposes it after the
 * wrapped End method has returned. The SupportedTransfers property and the DeviceStatusChanged
 * event go through a property interactor and an event interactor.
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
    /// Represents the interactor of type IOnlineOperation.
    /// </summary>
    internal class OnlineOperationInteractor : Interactor<IOnlineOperation>, IOnlineOperation
    {
#region IOnlineOperation Members
        public System.IAsyncResult BeginReadDataFromDevice(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            // The caller receives this interactor, not the wrapped object's IAsyncResult, so later
            // End or Cancel calls must be given it back.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa(WrappedObject.BeginReadDataFromDevice, progress, callback, asyncState);
            return interactor;
        }

        public System.IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa(WrappedObject.BeginReadDeviceStatus, progress, callback, asyncState);
            return interactor;
        }

        public System.IAsyncResult BeginWriteDataToDevice(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa(WrappedObject.BeginWriteDataToDevice, progress, callback, asyncState);
            return interactor;
        }

        public void CancelReadDataFromDevice(System.IAsyncResult asyncResult)
        {
            // Cancel leaves the interactor undisposed; only the End methods dispose it.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelReadDataFromDevice);
        }

        public void CancelWriteDataToDevice(System.IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelWriteDataToDevice);
        }

        /// <summary>
        /// Raised only from InvokeDeviceStatusChanged, through the event interactor.
        /// </summary>
        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        public void EndReadDataFromDevice(System.IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndReadDataFromDevice);
            // Disposed only after EndXyz returns, so the interactor stays alive for the whole
            // wrapped End call.
            interactor.Dispose();
        }

        public DeviceStatus EndReadDeviceStatus(System.IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The DeviceStatus result is held in a local so the interactor can be disposed before
            // it is returned.
            DeviceStatus result = interactor.EndXyz<DeviceStatus>(WrappedObject.EndReadDeviceStatus);
            interactor.Dispose();
            return result;
        }

        public void EndWriteDataToDevice(System.IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndWriteDataToDevice);
            interactor.Dispose();
        }

        public SupportedTransfer SupportedTransfers
        {
            // Read-only: the interface exposes no setter, so only PropertyGet is used.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<SupportedTransfer>("SupportedTransfers", () => WrappedObject.SupportedTransfers); }
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Only one event is forwarded; RemoveEventHandlers removes the same handler again.
            WrappedObject.DeviceStatusChanged += new DeviceStatusChangedEventHandler(InvokeDeviceStatusChanged);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.DeviceStatusChanged -= new DeviceStatusChangedEventHandler(InvokeDeviceStatusChanged);

        }
        #endregion
        #region IOnlineOperation event invocation

        private void InvokeDeviceStatusChanged(Guid dtmSystemTag, DeviceStatus newDeviceStatus)
        {
            // Runs for the wrapped object's event; dtmSystemTag and newDeviceStatus are passed to
            // the event interactor along with this object's current subscribers.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, DeviceStatus>("DeviceStatusChanged", DeviceStatusChanged, dtmSystemTag, newDeviceStatus);
        }

        #endregion
    }
}
