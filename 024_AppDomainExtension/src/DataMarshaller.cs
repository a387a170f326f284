/*
 * Exposes the real IData object's data-info query, reads, writes and DataInfoChanged event to a
 * caller that works with carriers. Asynchronous operations go through the base class's
 * InvokeBegin, InvokeCancel and InvokeEnd in a Begin, optional Cancel, End sequence. Each sequence
 * is keyed by the CalleAsyncResultCarrier that Begin returns. The event is relayed: the marshaller
 * subscribes its own RaiseDataInfoChanged to the real object, wraps each notification's arguments
 * in carriers and raises its remoteable event, which proxies such as DataProxy listen to.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using Fdt;
using Cynorix.Dtm.DataAccess;
using System;

namespace AppDomainExtension
{
    internal class DataMarshaller : MarshallerBase<IData>, IDataRemoteable
    {
        /// <summary>
        /// Combined delegate of all remote subscribers. Null means nobody is listening, and the add
        /// and remove accessors use that to decide when to hook or unhook the real event.
        /// </summary>
        private DataInfoChangedEventHandlerRemoteable _dataInfoChangedEventHandlerRemoteable;
        public event DataInfoChangedEventHandlerRemoteable DataInfoChanged
        {
            add
            {
                // Only the first subscriber hooks the real event, so later subscribers do not make
                // the real object call RaiseDataInfoChanged once more per notification.
                if (_dataInfoChangedEventHandlerRemoteable == null)
                {
                    RealObject.DataInfoChanged += RaiseDataInfoChanged;
                }
                _dataInfoChangedEventHandlerRemoteable += value;
            }
            remove
            {
                _dataInfoChangedEventHandlerRemoteable -= value;
                // Once the last subscriber is gone the field is null again, and the real object's
                // reference to this marshaller's handler is dropped.
                if (_dataInfoChangedEventHandlerRemoteable == null)
                {
                    RealObject.DataInfoChanged -= RaiseDataInfoChanged;
                }
            }
        }
        internal DataMarshaller(IData realObject)
            : base(realObject)
        {
        }
        private void RaiseDataInfoChanged(System.Guid dtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            // This covers a notification arriving while no remote handler is registered.
            if (_dataInfoChangedEventHandlerRemoteable != null)
            {
                // Both values are wrapped with ParameterCarrierFactory.Create because the
                // remoteable handlers take carriers, not a plain Guid and list.
                _dataInfoChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(changedAccessbileData));
            }
        }
        public CalleAsyncResultCarrier BeginGetDataInfo(CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            return InvokeBegin(RealObject.BeginGetDataInfo, progress, callback, asyncState);
        }
        public void CancelGetDataInfo(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelGetDataInfo, asyncResult);
        }
        public ParameterCarrier<DataInfo> EndGetDataInfo(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd<DataInfo>(RealObject.EndGetDataInfo, asyncResult);
        }
        public CalleAsyncResultCarrier BeginRead(ParameterCarrier<FdtList<ReadRequest>> readRequests, CallerFdtProgressCallbackHolder<FdtList<ResponseInfo>> progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // The progress holder is typed with FdtList<ResponseInfo>, matching the typed
            // ProgressCallback of the real BeginRead.
            return InvokeBegin(RealObject.BeginRead, readRequests, progress, callback, asyncState);
        }
        public void CancelRead(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelRead, asyncResult);
        }
        public ParameterCarrier<FdtList<ResponseInfo>> EndRead(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd<FdtList<ResponseInfo>>(RealObject.EndRead, asyncResult);
        }
        public CalleAsyncResultCarrier BeginWrite(ParameterCarrier<FdtList<WriteRequest>> writeRequests, CallerFdtProgressCallbackHolder<FdtList<ResponseInfo>> progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
        {
            // Write requests follow the same pattern as reads, with the same typed progress holder
            // and response list result.
            return InvokeBegin(RealObject.BeginWrite, writeRequests, progress, callback, asyncState);
        }
        public void CancelWrite(CalleAsyncResultCarrier asyncResult)
        {
            InvokeCancel(RealObject.CancelWrite, asyncResult);
        }
        public ParameterCarrier<FdtList<ResponseInfo>> EndWrite(CalleAsyncResultCarrier asyncResult)
        {
            return InvokeEnd<FdtList<ResponseInfo>>(RealObject.EndWrite, asyncResult);
        }
    }
}
