/*
 * Presents a remoteable dataset as a plain IDataset. Property and transaction calls are forwarded
 * to the marshaller, with arguments and results moved through carriers, and both data dictionaries
 * are wrapped in DataSubsetDictionaryProxy. The three transaction events are relayed rather than
 * forwarded. The proxy keeps its own local handler chains and holds at most one subscription per
 * event on the marshaller, made through its private Raise methods. Those methods then pass each
 * notification to the local handlers.
 */
using System;

using Fdt.Frame.Storage;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;
using AppDomainExtension;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    internal class DatasetProxy : Proxy.ProxyBase<IDatasetRemoteable>, IDataset
    {
        #region Events

        /// <summary>
        /// Each field holds the combined local handlers for one event. Null means no local
        /// subscriber, and the add and remove accessors test for that state to attach or detach the
        /// single marshaller subscription.
        /// </summary>
        TransactionStartedEventHandler _transactionStartedEventHandler;
        TransactionCommittedEventHandler _transactionCommittedEventHandler;
        TransactionClosedEventHandler _transactionClosedEventHandler;

        public event TransactionStartedEventHandler TransactionStarted
        {
            add
            {
                if (_transactionStartedEventHandler == null)
                {
                    // Only the first local handler triggers the marshaller subscription. With
                    // three handlers added, the marshaller still calls RaiseTransactionStarted
                    // once per event, and that call invokes all three.
                    Marshaller.TransactionStarted += new TransactionStartedEventHandlerRemoteable(RaiseTransactionStarted);
                }
                _transactionStartedEventHandler += value;
            }
            remove
            {
                _transactionStartedEventHandler -= value;
                if (_transactionStartedEventHandler == null)
                {
                    // A new delegate instance removes the earlier subscription because delegates
                    // compare equal by target and method. This runs only after the last local
                    // handler is gone.
                    Marshaller.TransactionStarted -= new TransactionStartedEventHandlerRemoteable(RaiseTransactionStarted);
                }
            }
        }

        public event TransactionCommittedEventHandler TransactionCommitted
        {
            add
            {
                if (_transactionCommittedEventHandler == null)
                {
                    // Same pattern as TransactionStarted: subscribe to the marshaller once, when
                    // the local chain goes from null to one handler.
                    Marshaller.TransactionCommitted += new TransactionCommittedEventHandlerRemoteable(RaiseTransactionCommitted);
                }
                _transactionCommittedEventHandler += value;
            }
            remove
            {
                _transactionCommittedEventHandler -= value;
                if (_transactionCommittedEventHandler == null)
                {
                    Marshaller.TransactionCommitted -= new TransactionCommittedEventHandlerRemoteable(RaiseTransactionCommitted);
                }
            }
        }

        public event TransactionClosedEventHandler TransactionClosed
        {
            add
            {
                if (_transactionClosedEventHandler == null)
                {
                    // Same pattern again: one marshaller subscription shared by every local
                    // TransactionClosed handler.
                    Marshaller.TransactionClosed += new TransactionClosedEventHandlerRemoteable(RaiseTransactionClosed);
                }
                _transactionClosedEventHandler += value;
            }
            remove
            {
                _transactionClosedEventHandler -= value;
                if (_transactionClosedEventHandler == null)
                {
                    Marshaller.TransactionClosed -= new TransactionClosedEventHandlerRemoteable(RaiseTransactionClosed);
                }
            }
        }
        #endregion

        internal DatasetProxy(IDatasetRemoteable marshaller):base(marshaller)
        {
        }

        #region IDataset Members

        public Guid FormatId
        {
            get { return SafeGet<Guid>(Marshaller.FormatId); }
            // The Guid is wrapped in a carrier before it is assigned to the marshaller's property.
            set { Marshaller.FormatId = ParameterCarrierFactory.Create(value); }
        }

        public IDataSubsetDictionary InstanceData
        {
            get
            {
                IDataSubsetDictionaryRemoteable dictionary = Marshaller.InstanceData;
                // A missing dictionary is reported as null instead of as a proxy around null, so
                // callers can test for absence.
                if (dictionary == null)
                {
                    return null;
                }
                return new DataSubsetDictionaryProxy(dictionary);
            }
        }

        public IDataSubsetDictionary BulkData
        {
            get
            {
                IDataSubsetDictionaryRemoteable dictionary = Marshaller.BulkData;
                // Same null handling as InstanceData, applied to the bulk-data dictionary.
                if (dictionary == null)
                {
                    return null;
                }
                return new DataSubsetDictionaryProxy(dictionary);
            }
        }

        public LockResult StartTransaction()
        {
            // The LockResult comes back from the marshaller in a carrier and is unwrapped by the
            // helper.
            return InvokeSynchronous<LockResult>(Marshaller.StartTransaction);
        }

        public void CommitTransaction()
        {
            InvokeSynchronousVoid(Marshaller.CommitTransaction);
        }

        public void CloseTransaction(bool commitData)
        {
            InvokeSynchronousVoid<bool>(Marshaller.CloseTransaction, commitData);
        }
        #endregion

        #region Raise events

        void RaiseTransactionStarted()
        {
            // The check keeps an empty chain from being invoked, which would throw a
            // NullReferenceException.
            if (_transactionStartedEventHandler != null)
            {
                _transactionStartedEventHandler();
            }
        }

        void RaiseTransactionCommitted(ParameterCarrier<FdtList<DataSubsetInfo>> subsetsChanged)
        {
            if (_transactionCommittedEventHandler != null)
            {
                // The changed-subset list arrives in a carrier and is unwrapped with SafeGet
                // before the local handlers see it.
                _transactionCommittedEventHandler(SafeGet(subsetsChanged));
            }
        }

        void RaiseTransactionClosed()
        {
            if (_transactionClosedEventHandler != null)
            {
                _transactionClosedEventHandler();
            }
        }
        #endregion
    }
}
