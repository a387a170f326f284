using System;
using Fdt;
using Cynorix.Dtm.IO;
using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers.Parameter;


namespace AppDomainExtension
{
    internal class ProcessDataProxy : ProxyBase<IProcessDataRemoteable>, IProcessData
    {
        #region Events

        private ProcessDataChangedEventHandler _processDataChangedEventHandler;
        
        /// <summary>
        /// Event which will be raised after processdata was changed
        /// </summary>
        public event ProcessDataChangedEventHandler ProcessDataChanged
        {
            add
            {
                // The remote event is subscribed only when the first local handler arrives, so
                // there is never more than one cross-boundary subscription, however many handlers
                // are attached.
                if (_processDataChangedEventHandler == null)
                {
                    Marshaller.ProcessDataChanged += RaiseProcessDataChanged;
                }
                _processDataChangedEventHandler += value;
            }
            remove 
            {
                // Remove first, then test: the remote subscription is dropped only when the last
                // local handler is gone. Removing a handler that was never added leaves the list
                // unchanged.
                _processDataChangedEventHandler -= value;

                if (_processDataChangedEventHandler == null)
                {
                    Marshaller.ProcessDataChanged -= RaiseProcessDataChanged;
                }
            }
        }
        
        #endregion

        internal ProcessDataProxy(IProcessDataRemoteable marshaller)
            : base(marshaller)
        {
        }

        /// <summary>
        /// Begins the asynchronous get current process data
        /// </summary>
        /// <param name="protocolId">Bus related protocol</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">asyncState</param>
        /// <returns>AsyncResult</returns>
        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            return InvokeBegin(Marshaller.BeginGetProcessData, protocolId, callback, asyncState);
        }

        /// <summary>
        /// Ends the asynchronous get process data
        /// </summary>
        /// <param name="asyncResult">asynchronous result</param>
        /// <returns>process data of the device</returns>
        public ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            return InvokeEnd(Marshaller.EndGetProcessData, asyncResult);
        }

        /// <summary>
        /// Sets a process data with the given identifier
        /// </summary>
        /// <param name="protocolId">Bus related protocol</param>
        /// <param name="id">The unique ID of a process data item</param>
        /// <param name="frameApplicationTag">A valid FrameApplication tag</param>
        /// <param name="isLocked">If set to <c>true</c> [is locked].</param>
        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            InvokeSynchronousVoid(Marshaller.SetIOSignalInfo, protocolId, id, frameApplicationTag, isLocked);
        }

        #region EventRaising
        
        private void RaiseProcessDataChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<FdtList<IdReference>> changedIOSignalInfos)
        {
            // A handler may be removed between the remote raise and this call, so an empty list is
            // skipped.
            if (_processDataChangedEventHandler != null)
            {
                // Each carrier is unwrapped with SafeGet before the host handlers see it, so they
                // receive plain values and never carriers.
                _processDataChangedEventHandler(SafeGet(dtmSystemTag), SafeGet(protocolId), SafeGet(changedIOSignalInfos));
            }
        }
        #endregion
    }
}
