/*
 * Wraps an IDataset. Properties go through property interactors, and StartTransaction,
 * CommitTransaction and CloseTransaction go through synchronous call interactors. The three
 * transaction events of the wrapped dataset are relayed to this interactor's own subscribers:
 * AddEventHandlers attaches one private handler per event to the wrapped object, and
 * RemoveEventHandlers detaches the same three. Each handler raises the matching public event
 * through an event interactor, passing the event's name as a string.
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
    /// Represents the interactor of type IDataset.
    /// </summary>
    internal class DatasetInteractor : Interactor<IDataset>, IDataset
    {
#region IDataset Members
        public IDataSubsetDictionary BulkData
        {
            // BulkData and InstanceData both return an IDataSubsetDictionary through PropertyGet.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDataSubsetDictionary>("BulkData", () => WrappedObject.BulkData); }
        }

        public void CloseTransaction(bool commitData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<bool>(WrappedObject.CloseTransaction, commitData);
        }

        public void CommitTransaction()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.CommitTransaction);
        }

        public Guid FormatId
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Guid>("FormatId", () => WrappedObject.FormatId); }
            // FormatId is the only settable property. The new Guid travels through PropertySet
            // with an assigning lambda.
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<Guid>("FormatId", v => WrappedObject.FormatId = v, value); }
        }

        public IDataSubsetDictionary InstanceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDataSubsetDictionary>("InstanceData", () => WrappedObject.InstanceData); }
        }

        public LockResult StartTransaction()
        {
            // The wrapped LockResult is returned unchanged.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<LockResult>(WrappedObject.StartTransaction);
        }

        /// <summary>
        /// Subscribers attach to these events. They are raised only from the Invoke methods below,
        /// which relay the wrapped object's events of the same names.
        /// </summary>
        public event TransactionClosedEventHandler TransactionClosed;

        public event TransactionCommittedEventHandler TransactionCommitted;

        public event TransactionStartedEventHandler TransactionStarted;


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.TransactionClosed += new TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted += new TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted += new TransactionStartedEventHandler(InvokeTransactionStarted);

        }

        protected override void RemoveEventHandlers()
        {
            // Unsubscribing with new delegate instances works because delegates to the same method
            // on the same target compare equal.
            WrappedObject.TransactionClosed -= new TransactionClosedEventHandler(InvokeTransactionClosed);
            WrappedObject.TransactionCommitted -= new TransactionCommittedEventHandler(InvokeTransactionCommitted);
            WrappedObject.TransactionStarted -= new TransactionStartedEventHandler(InvokeTransactionStarted);

        }
        #endregion
        #region IDataset event invocation

        private void InvokeTransactionClosed()
        {
            // The event field is read at the moment of the call and passed to EventInvoke as it
            // stands. With no subscriber, that value is null.
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionClosed", TransactionClosed);
        }

        private void InvokeTransactionCommitted(FdtList<DataSubsetInfo> subsetsChanged)
        {
            // The list of changed subset infos from the wrapped event is forwarded unchanged as
            // the single argument.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<FdtList<DataSubsetInfo>>("TransactionCommitted", TransactionCommitted, subsetsChanged);
        }

        private void InvokeTransactionStarted()
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke("TransactionStarted", TransactionStarted);
        }

        #endregion
    }
}
