/*
 * Implements IData over a DataProxy. It forwards data-info, read and write operations as
 * Begin/Cancel/End calls and relays DataInfoChanged through a handler attached to the proxy only
 * while outside subscribers exist. DeviceDataLifetimeWrapper and InstanceDataLifetimeWrapper
 * derive from it and reach their extra members by casting Proxy.
 */
using System;
using Fdt;
using Cynorix.Dtm.DataAccess;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DataLifetimeWrapper : LifetimeWrapperBase<DataProxy>, IData
    {
        public event DataInfoChangedEventHandler DataInfoChanged
        {
            add
            {
                // Only the first subscriber attaches RaiseDataInfoChanged to the proxy; later ones
                // are only added to the local delegate, so the proxy sees at most one handler from
                // this wrapper.
                if (_dataInfoChangedEventHandler == null)
                {
                    Proxy.DataInfoChanged += RaiseDataInfoChanged;
                }
                _dataInfoChangedEventHandler += value;
            }
            remove
            {
                // Remove locally first, then detach from the proxy only if no subscriber is left.
                _dataInfoChangedEventHandler -= value;
                if (_dataInfoChangedEventHandler == null)
                {
                    Proxy.DataInfoChanged -= RaiseDataInfoChanged;
                }
            }
        }

        /// <summary>
        /// Private to this class; InstanceDataLifetimeWrapper declares its own field of the same
        /// name for a different event.
        /// </summary>
        private DataInfoChangedEventHandler _dataInfoChangedEventHandler;

        internal DataLifetimeWrapper(DataProxy proxy)
            : base(proxy)
        {

        }

        /// <summary>
        /// Relays the proxy's notification to all local subscribers; if none are left, the call
        /// does nothing.
        /// </summary>
        private void RaiseDataInfoChanged(Guid dtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            if (_dataInfoChangedEventHandler != null)
            {
                _dataInfoChangedEventHandler(dtmSystemTag, changedAccessbileData);
            }
        }

        /// <summary>
        /// Begin, Cancel and End for each operation below must receive the IAsyncResult that the
        /// matching Begin returned, because it is handed straight to the proxy.
        /// </summary>
        public IAsyncResult BeginGetDataInfo(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginGetDataInfo(progress, callback, asyncState);
        }
        public void CancelGetDataInfo(IAsyncResult asyncResult)
        {
            Proxy.CancelGetDataInfo(asyncResult);
        }
        public DataInfo EndGetDataInfo(IAsyncResult asyncResult)
        {
            return Proxy.EndGetDataInfo(asyncResult);
        }
        /// <summary>
        /// The request lists and the responses returned by EndRead and EndWrite pass through
        /// unchanged; this class neither counts nor matches them.
        /// </summary>
        public IAsyncResult BeginRead(FdtList<ReadRequest> readRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginRead(readRequests, progress, callback, asyncState);
        }
        public void CancelRead(IAsyncResult asyncResult)
        {
            Proxy.CancelRead(asyncResult);
        }
        public FdtList<ResponseInfo> EndRead(IAsyncResult asyncResult)
        {
            return Proxy.EndRead(asyncResult);
        }
        public IAsyncResult BeginWrite(FdtList<WriteRequest> writeRequests, ProgressCallback<FdtList<ResponseInfo>> progress, AsyncCallback callback, object asyncState)
        {
            return Proxy.BeginWrite(writeRequests, progress, callback, asyncState);
        }
        public void CancelWrite(IAsyncResult asyncResult)
        {
            Proxy.CancelWrite(asyncResult);
        }
        public FdtList<ResponseInfo> EndWrite(IAsyncResult asyncResult)
        {
            return Proxy.EndWrite(asyncResult);
        }
    }
}
