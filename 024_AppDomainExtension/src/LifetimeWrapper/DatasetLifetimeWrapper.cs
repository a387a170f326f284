/*
 * Implements IDataset over a DatasetProxy. Transaction calls and FormatId pass straight through.
 * InstanceData and BulkData wrap a non-null proxy result in a new
 * DataSubsetDictionaryLifetimeWrapper and return null otherwise. Each transaction event keeps its
 * own local delegate chain and attaches one private relay method to the matching proxy event only
 * while that chain has handlers.
 */
using System;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;
using AppDomainExtension.Proxy;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DatasetLifetimeWrapper : LifetimeWrapperBase<DatasetProxy>, IDataset
    {
        /// <summary>
        /// Local subscribers for TransactionStarted; while this is null, the relay is not attached
        /// to the proxy.
        /// </summary>
        private TransactionStartedEventHandler _transactionStartedEventHandler;
        private TransactionCommittedEventHandler _transactionCommittedEventHandler;
        private TransactionClosedEventHandler _transactionClosedEventHandler;

        public event TransactionStartedEventHandler TransactionStarted
        {
            add
            {
                // The relay is attached only when the chain is still null, so later adds just grow
                // the chain. Example: adding A then B subscribes RaiseTransactionStarted to the
                // proxy once.
                if(_transactionStartedEventHandler == null)
                {
                    Proxy.TransactionStarted += RaiseTransactionStarted;
                }

                _transactionStartedEventHandler += value;
            }
            remove
            {
                _transactionStartedEventHandler -= value;

                // The relay is detached only once the last handler is gone. Removing a handler
                // that was never added leaves a non-empty chain, and the relay stays attached.
                if(_transactionStartedEventHandler == null)
                {
                    Proxy.TransactionStarted -= RaiseTransactionStarted;
                }
            }
        }

        /// <summary>
        /// Uses the same attach-on-first, detach-on-last pattern as TransactionStarted, and relays
        /// the list of changed subsets.
        /// </summary>
        public event TransactionCommittedEventHandler TransactionCommitted
        {
            add
            {
                if(_transactionCommittedEventHandler == null)
                {
                    Proxy.TransactionCommitted += RaiseTransactionCommitted;
                }

                _transactionCommittedEventHandler += value;
            }
            remove
            {
                _transactionCommittedEventHandler -= value;

                if(_transactionCommittedEventHandler == null)
                {
                    Proxy.TransactionCommitted -= RaiseTransactionCommitted;
                }
            }
        }

        /// <summary>
        /// Uses the same pattern again, for the parameterless closed notification.
        /// </summary>
        public event TransactionClosedEventHandler TransactionClosed
        {
            add
            {
                if(_transactionClosedEventHandler == null)
                {
                    Proxy.TransactionClosed += RaiseTransactionClosed;
                }

                _transactionClosedEventHandler += value;
            }
            remove
            {
                _transactionClosedEventHandler -= value;

                if(_transactionClosedEventHandler == null)
                {
                    Proxy.TransactionClosed -= RaiseTransactionClosed;
                }
            }
        }

        internal DatasetLifetimeWrapper(DatasetProxy proxy)
            : base(proxy)
        {
        }

        public Guid FormatId
        {
            get
            {
                return Proxy.FormatId;
            }
            set
            {
                Proxy.FormatId = value;
            }
        }

        public IDataSubsetDictionary InstanceData
        {
            get
            {
                var _returnValue = Proxy.InstanceData;
                if(_returnValue != null)
                {
                    // The cast assumes the proxy returns a DataSubsetDictionaryProxy; any other
                    // type throws InvalidCastException.
                    return new DataSubsetDictionaryLifetimeWrapper((DataSubsetDictionaryProxy) _returnValue);
                }
                return null;
            }
        }

        public IDataSubsetDictionary BulkData
        {
            get
            {
                var _returnValue = Proxy.BulkData;
                if(_returnValue != null)
                {
                    return new DataSubsetDictionaryLifetimeWrapper((DataSubsetDictionaryProxy) _returnValue);
                }
                return null;
            }
        }

        private void RaiseTransactionStarted()
        {
            // The null check keeps the relay from throwing NullReferenceException if it runs while
            // the local chain is empty.
            if(_transactionStartedEventHandler != null)
            {
                _transactionStartedEventHandler();
            }
        }
        
        /// <summary>
        /// Passes the proxy's list of changed subsets to the local handlers unchanged.
        /// </summary>
        private void RaiseTransactionCommitted(FdtList<DataSubsetInfo> subsetsChanged)
        {
            if(_transactionCommittedEventHandler != null)
            {
                _transactionCommittedEventHandler(subsetsChanged);
            }
        }
        
        private void RaiseTransactionClosed()
        {
            if(_transactionClosedEventHandler != null)
            {
                _transactionClosedEventHandler();
            }
        }
        
        public LockResult StartTransaction()
        {
            return Proxy.StartTransaction();
        }

        public void CommitTransaction()
        {
            Proxy.CommitTransaction();
        }

        /// <summary>
        /// commitData is forwarded as given, and the wrapper keeps no transaction state of its own.
        /// </summary>
        public void CloseTransaction(bool commitData)
        {
            Proxy.CloseTransaction(commitData);
        }

}
}
