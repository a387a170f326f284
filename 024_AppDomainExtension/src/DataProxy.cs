/*
 * Implements IData for callers by forwarding the data-info query, reads and writes to an
 * IDataRemoteable marshaller, and by relaying that marshaller's DataInfoChanged event. Calls
 * follow the Begin, optional Cancel, End pattern. Each End method returns the unwrapped result for
 * the IAsyncResult from the matching Begin. Notifications come back through RaiseDataInfoChanged,
 * which unwraps the carrier arguments with SafeGet and passes the plain values to the caller's
 * handlers.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm.DataAccess;
using System;

namespace AppDomainExtension
{
    internal class DataProxy : ProxyBase<IDataRemoteable>, IData
    {
        /// <summary>
        /// Holds the caller's handlers; when it is null, the proxy is not subscribed to the
        /// marshaller.
        /// </summary>
        private DataInfoChangedEventHandler _dataInfoChangedEventHandler;
        public event DataInfoChangedEventHandler DataInfoChanged
        {
            add
            {
                // Subscribing to the marshaller only for the first local handler keeps a single
                // remote subscription, however many local handlers are added.
                if (_dataInfoChangedEventHandler == null)
                {
                    Marshaller.DataInfoChanged += RaiseDataInfoChanged;
                }
                _dataInfoChangedEventHandler += value;
            }
            remove
            {
                _dataInfoChangedEventHandler -= value;
                // Dropping the remote subscription once no local handler remains lets a
                // DataMarshaller unhook from the real object, provided no other subscriber is
                // left.
                if (_dataInfoChangedEventHandler == null)
                {
                    Marshaller.DataInfoChanged -= RaiseDataInfoChanged;
                }
            }
        }
        internal DataProxy(IDataRemoteable marshaller)
            : base(marshaller)
        {
        }
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginGetDataInfo, progress, callback, asyncState);
        }
        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelGetDataInfo, asyncResult);
        }
        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            return InvokeEnd(Marshaller.EndGetDataInfo, asyncResult);
        }
        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            // Read requests go out as a plain list, and the progress callback is typed to
            // FdtList<ResponseInfo>, as on the marshaller side.
            return InvokeBegin(Marshaller.BeginRead, readRequests, progress, callback, asyncState);
        }
        public void CancelRead(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelRead, asyncResult);
        }
        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            return InvokeEnd(Marshaller.EndRead, asyncResult);
        }
        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginWrite, writeRequests, progress, callback, asyncState);
        }
        public void CancelWrite(IAsyncResult asyncResult)
        {
            InvokeCancel(Marshaller.CancelWrite, asyncResult);
        }
        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return InvokeEnd(Marshaller.EndWrite, asyncResult);
        }
        private void RaiseDataInfoChanged(ParameterCarrier<System.Guid> dtmSystemTag, ParameterCarrier<FdtList<IdReference>> changedAccessbileData)
        {
            // Guards against a notification that arrives after the last local handler was removed.
            if (_dataInfoChangedEventHandler != null)
            {
                // SafeGet from the base class unwraps each carrier before the caller's handlers
                // see the values.
                _dataInfoChangedEventHandler(SafeGet(dtmSystemTag), SafeGet(changedAccessbileData));
            }
        }
    }
}
