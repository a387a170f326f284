/*
 * Exposes a ProcessDataProxy as an IProcessData. It forwards process-data reads and IO signal
 * updates to the proxy and relays its ProcessDataChanged event. The local handler list decides the
 * proxy subscription. The first handler hooks RaiseProcessDataChanged to the proxy, and removing
 * the last one unhooks it. Reading process data follows the Begin/End pattern with the same
 * IAsyncResult.
 */
using System;
using Fdt;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ProcessDataLifetimeWrapper : LifetimeWrapperBase<ProcessDataProxy>, Cynorix.Dtm.IO.IProcessData
    {
        private Cynorix.Dtm.IO.ProcessDataChangedEventHandler _processDataChangedEventHandler;

        //----------------------------------------------------------------------
        // Event: ProcessDataChanged
        //----------------------------------------------------------------------
        public event Cynorix.Dtm.IO.ProcessDataChangedEventHandler ProcessDataChanged
        {
            add
            {
                // Only the first local handler hooks the proxy, so the proxy does not gain one
                // subscription per handler.
                if (_processDataChangedEventHandler == null)
                {
                    this.Proxy.ProcessDataChanged += RaiseProcessDataChanged;
                }

                _processDataChangedEventHandler += value;
            }
            remove
            {
                _processDataChangedEventHandler -= value;
                // Unhooks the proxy once the last local handler is gone.
                if (_processDataChangedEventHandler == null)
                {
                    this.Proxy.ProcessDataChanged -= RaiseProcessDataChanged;
                }
            }
        }

        internal ProcessDataLifetimeWrapper(ProcessDataProxy proxy)
            : base(proxy)
        {
        }

        /// <summary>
        /// Relays the tag, protocol id and list of changed IO signal references from the proxy to
        /// every local handler.
        /// </summary>
        private void RaiseProcessDataChanged(Guid dtmSystemTag, Guid protocolId, Fdt.FdtList<Fdt.IdReference> changedIOSignalInfos)
        {
            if (_processDataChangedEventHandler != null)
            {
                _processDataChangedEventHandler(dtmSystemTag, protocolId, changedIOSignalInfos);
            }
        }

        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            // The returned IAsyncResult must be passed to EndGetProcessData, which returns the
            // proxy's ProcessDataInfo.
            return this.Proxy.BeginGetProcessData(protocolId, callback, asyncState);
        }

        public Cynorix.Dtm.IO.ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            return this.Proxy.EndGetProcessData(asyncResult);
        }

        /// <summary>
        /// Every argument, including the lock flag, goes to the proxy unchanged, with no check
        /// here.
        /// </summary>
        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            this.Proxy.SetIOSignalInfo(protocolId, id, frameApplicationTag, isLocked);
        }
    }
}
