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
    /// Represents the interactor of type IDeviceData.
    /// </summary>
    internal class DeviceDataInteractor : Interactor<IDeviceData>, IDeviceData
    {
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa(WrappedObject.BeginGetDataInfo, progress, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzPga<FdtList<ReadRequest>, FdtList<ResponseInfo>>(WrappedObject.BeginRead, readRequests, progress, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzPga<FdtList<WriteRequest>, FdtList<ResponseInfo>>(WrappedObject.BeginWrite, writeRequests, progress, callback, asyncState);
            return interactor;
        }

        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelGetDataInfo);
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelRead);
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelWrite);
        }

        public event DataInfoChangedEventHandler DataInfoChanged;

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            DataInfo result = interactor.EndXyz<DataInfo>(WrappedObject.EndGetDataInfo);
            interactor.Dispose();
            return result;
        }

        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            FdtList<ResponseInfo> result = interactor.EndXyz<FdtList<ResponseInfo>>(WrappedObject.EndRead);
            interactor.Dispose();
            return result;
        }

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            FdtList<ResponseInfo> result = interactor.EndXyz<FdtList<ResponseInfo>>(WrappedObject.EndWrite);
            interactor.Dispose();
            return result;
        }

#region IDeviceData Members
        public ModificationInDevice ModifiedInDevice
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<ModificationInDevice>("ModifiedInDevice", () => WrappedObject.ModifiedInDevice); }
        }

        public event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.ModifiedInDeviceChanged += new ModifiedInDeviceChangedEventHandler(InvokeModifiedInDeviceChanged);
            WrappedObject.DataInfoChanged += new DataInfoChangedEventHandler(InvokeDataInfoChanged);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.ModifiedInDeviceChanged -= new ModifiedInDeviceChangedEventHandler(InvokeModifiedInDeviceChanged);
            WrappedObject.DataInfoChanged -= new DataInfoChangedEventHandler(InvokeDataInfoChanged);

        }
        #endregion
        #region IData event invocation

        private void InvokeDataInfoChanged(Guid dtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, FdtList<IdReference>>("DataInfoChanged", DataInfoChanged, dtmSystemTag, changedAccessbileData);
        }

        #endregion
        #region IDeviceData event invocation

        private void InvokeModifiedInDeviceChanged(Guid dtmSystemTag, bool modifiedInDevice)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, bool>("ModifiedInDeviceChanged", ModifiedInDeviceChanged, dtmSystemTag, modifiedInDevice);
        }

        #endregion
    }
}
