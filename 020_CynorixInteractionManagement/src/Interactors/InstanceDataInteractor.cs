/*
 * Proxies a DTM's instance data: reading data info, reading and writing values, and the
 * modification flag. The three cancellable operations share one pattern. Begin creates an async
 * call interactor carrying the caller's progress, callback and state and returns it as the
 * IAsyncResult, Cancel forwards through it, and End collects the result and disposes it. Three
 * events from the wrapped object are relayed to this interactor's subscribers through the event
 * interactor; they are hooked on Initialize and unhooked on Terminate.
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

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IInstanceData.
    /// </summary>
    internal class InstanceDataInteractor : Interactor<IInstanceData>, IInstanceData
    {
#region IInstanceData Members

        /// <summary>
        /// Raised through InvokeDataInfoChanged; if this field is null at that moment, nothing is
        /// queued.
        /// </summary>
        public event DataInfoChangedEventHandler DataInfoChanged;

        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // There is no request argument, so the argument-free Pa shape is used. The progress
            // callback is non-generic here, unlike in Read and Write.
            asyncCallInteractor.BeginXyzPa(WrappedObject.BeginGetDataInfo, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelGetDataInfo);
        }

        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            // No type argument is written; the result type follows from the EndGetDataInfo method
            // passed in.
            DataInfo returnValue = callInteractor.EndXyz(WrappedObject.EndGetDataInfo);
            callInteractor.Dispose();
            return returnValue;
        }

        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // With BeginMethodPga<T1, T2>, T1 is the request list and T2 is the payload reported
            // through progress. Here T2 is the same FdtList<ResponseInfo> that EndRead returns.
            asyncCallInteractor.BeginXyzPga<FdtList<ReadRequest>, FdtList<ResponseInfo>>(WrappedObject.BeginRead, readRequests, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        public void CancelRead(IAsyncResult asyncResult)
        {
            // Only forwards to the wrapped CancelRead; the call interactor is still disposed only
            // by EndRead.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelRead);
        }

        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            FdtList<ResponseInfo> returnValue = callInteractor.EndXyz(WrappedObject.EndRead);
            callInteractor.Dispose();
            return returnValue;
        }

        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor asyncCallInteractor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // Mirrors BeginRead with write requests, and progress reports ResponseInfo lists here
            // as well.
            asyncCallInteractor.BeginXyzPga<FdtList<WriteRequest>, FdtList<ResponseInfo>>(WrappedObject.BeginWrite, writeRequests, progress, callback, asyncState);
            return asyncCallInteractor;
        }

        public void CancelWrite(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelWrite);
        }

        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor callInteractor = CheckAsyncResult(asyncResult);
            FdtList<ResponseInfo> returnValue = callInteractor.EndXyz(WrappedObject.EndWrite);
            callInteractor.Dispose();
            return returnValue;
        }

        /// <summary>
        /// Relayed by InvokeModifiedInDtmChanged with the DTM system tag and the new flag value.
        /// </summary>
        public event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;

        /// <summary>
        /// Shares its handler type with DataInfoChanged but has its own invoke method, so each
        /// wrapped event reaches the matching field and is logged under its own name.
        /// </summary>
        public event DataInfoChangedEventHandler DataValueChanged;

        public ModificationInDtm ModifiedInDtm
        {
            get
            {
                // Read through the property interactor under the name ModifiedInDtm; the lambda
                // defers the WrappedObject guard until PropertyGet runs it.
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ModifiedInDtm", () => WrappedObject.ModifiedInDtm);
            }
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.DataInfoChanged += new DataInfoChangedEventHandler(InvokeDataInfoChanged);
            WrappedObject.ModifiedInDtmChanged += new ModifiedInDtmChangedEventHandler(InvokeModifiedInDtmChanged);
            WrappedObject.DataValueChanged += new DataInfoChangedEventHandler(InvokeDataValueChanged);
        }

        protected override void RemoveEventHandlers()
        {
            // New delegate instances compare equal to the ones added, since delegate equality goes
            // by target and method, so each subscription made in AddEventHandlers is removed.
            WrappedObject.DataInfoChanged -= new DataInfoChangedEventHandler(InvokeDataInfoChanged);
            WrappedObject.ModifiedInDtmChanged -= new ModifiedInDtmChangedEventHandler(InvokeModifiedInDtmChanged);
            WrappedObject.DataValueChanged -= new DataInfoChangedEventHandler(InvokeDataValueChanged);
        }

        private void InvokeDataInfoChanged(Guid dtmSystemTag, FdtList<IdReference> changedData)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("DataInfoChanged", DataInfoChanged, dtmSystemTag, changedData);
        }

        private void InvokeModifiedInDtmChanged(Guid dtmSystemTag, bool modifiedInDtm)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("ModifiedInDtmChanged", ModifiedInDtmChanged, dtmSystemTag, modifiedInDtm);
        }

        private void InvokeDataValueChanged(Guid dtmSystemTag, FdtList<IdReference> changedData)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("DataValueChanged", DataValueChanged, dtmSystemTag, changedData);
        }
        #endregion
    }
}
