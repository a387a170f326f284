/*
 * Adapts the asynchronous begin/end pairs of IChildSubTopology to abstract methods that subclasses
 * implement. Each Begin method captures its arguments in a lambda, wraps it in a
 * ManualDtmOperation, starts it on the injected controller under one shared group name and returns
 * it as the IAsyncResult. Validations use a bool-typed operation, SetChildrenAddresses one typed
 * by the address list, and the added, removed and repositioned notifications the untyped one. The
 * matching End method casts the IAsyncResult back to that type and either returns its result or
 * waits on it, so each Begin must be paired with an End of the same kind.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    public abstract class ChildSubTopologyBase : IChildSubTopology
    {
        /// <summary>
        /// Every operation started by this class uses this group name, which differs from the one
        /// used for child scans.
        /// </summary>
        private const string ChildSubTopologyGroup = "ChildSubTopologyGroup";
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly IDtmOperationController _scheduler;

        /// <summary>
        /// Both values are stored unchanged and used for every Start call below; nothing here
        /// checks them for null.
        /// </summary>
        protected ChildSubTopologyBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            this._operationExecutionType = operationExecutionType;
            this._scheduler = scheduler;
        }

        IAsyncResult IChildSubTopology.BeginValidateAddChild(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            // The bool-typed operation carries the validation answer; ValidateAddChild receives it
            // together with the channel, type info and system tag captured here.
            var operation = new ManualDtmOperation<bool>(
                "ValidateAddChild",
                pendingOperation => this.ValidateAddChild(pendingOperation, channelId, typeInfo, dtmSystemTag),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            // Returned as the IAsyncResult handle that EndValidateAddChild later casts back.
            return operation;
        }

        bool IChildSubTopology.EndValidateAddChild(IAsyncResult asyncResult)
        {
            // Any bool-typed operation passes this cast, including one from the other validation
            // Begin methods; null or any other IAsyncResult raises ArgumentException.
            var operation = asyncResult as ManualDtmOperation<bool>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        IAsyncResult IChildSubTopology.BeginChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            // Notifications use the untyped operation, so the matching End call has no value to
            // return.
            var operation = new ManualDtmOperation(
                "ChildAdded",
                pendingOperation => this.ChildAdded(pendingOperation, channelId, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            return operation;
        }

        void IChildSubTopology.EndChildAdded(IAsyncResult asyncResult)
        {
            // A null or foreign IAsyncResult fails the cast and raises ArgumentException before
            // any waiting happens.
            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // Wait is used instead of GetResult because ChildAdded produces no value.
            operation.Wait();
        }

        IAsyncResult IChildSubTopology.BeginValidateRemoveChild(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            // Same pattern as add validation, with only the channel and system tag captured for
            // the subclass.
            var operation = new ManualDtmOperation<bool>(
                "ValidateRemoveChild",
                pendingOperation => this.ValidateRemoveChild(pendingOperation, channelId, dtmSystemTag),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            return operation;
        }

        bool IChildSubTopology.EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<bool>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // The returned bool comes from the operation that was passed to ValidateRemoveChild.
            return operation.GetResult();
        }

        IAsyncResult IChildSubTopology.BeginChildRemoved(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            // ChildRemoved receives this operation together with the captured channel and system
            // tag.
            var operation = new ManualDtmOperation(
                "ChildRemoved",
                pendingOperation => this.ChildRemoved(pendingOperation, channelId, dtmSystemTag),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            return operation;
        }

        void IChildSubTopology.EndChildRemoved(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // Waits on the operation returned by BeginChildRemoved; there is no result to pass on.
            operation.Wait();
        }

        IAsyncResult IChildSubTopology.BeginValidateRepositionChild(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            // Reposition validation forwards the predecessor system tag in addition to the channel
            // and system tag.
            var operation = new ManualDtmOperation<bool>(
                "ValidateRepositionChild",
                pendingOperation => this.ValidateRepositionChild(pendingOperation, channelId, dtmSystemTag, dtmSystemTagOfPredecessor),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            return operation;
        }

        bool IChildSubTopology.EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<bool>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            return operation.GetResult();
        }

        IAsyncResult IChildSubTopology.BeginChildRepositioned(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
        {
            // ChildRepositioned receives the same three captured values as
            // ValidateRepositionChild.
            var operation = new ManualDtmOperation(
                "ChildRepositioned",
                pendingOperation => this.ChildRepositioned(pendingOperation, channelId, dtmSystemTag, dtmSystemTagOfPredecessor),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            return operation;
        }

        void IChildSubTopology.EndChildRepositioned(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            operation.Wait();
        }

        IAsyncResult IChildSubTopology.BeginSetChildrenAddresses(string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The only list-typed operation here: its result is the address list from
            // SetChildrenAddresses, and the progress callback is passed through for the subclass
            // to use.
            var operation = new ManualDtmOperation<FdtList<DeviceAddressInfo>>(
                "SetChildrenAddresses",
                (pendingOperation) => this.SetChildrenAddresses(pendingOperation, channelId, addressList, setAddressMode, progress),
                callback,
                asyncState);

            // queue the request and return the pending operation
            this._scheduler.Start(ChildSubTopologyGroup, operation, this._operationExecutionType);
            return operation;
        }

        FdtList<DeviceAddressInfo> IChildSubTopology.EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation<FdtList<DeviceAddressInfo>>;
            if (operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }

            // Returns that list; bool-typed results from the validation methods are rejected by
            // the cast above.
            return operation.GetResult();
        }

        /// <summary>
        /// Each abstract hook runs with the operation created by its Begin method and the arguments
        /// captured there; how results and failures reach the operation is up to the
        /// implementation.
        /// </summary>
        protected abstract void ValidateAddChild(ManualDtmOperation<bool> operation, string channelId, TypeInfo typeInfo, Guid dtmSystemTag);

        protected abstract void ValidateRemoveChild(ManualDtmOperation<bool> operation, string channelId, Guid dtmSystemTag);

        protected abstract void ChildAdded(ManualDtmOperation operation, string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);

        protected abstract void ChildRemoved(ManualDtmOperation operation, string channelId, Guid dtmSystemTag);

        protected abstract void ValidateRepositionChild(ManualDtmOperation<bool> operation, string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);

        protected abstract void ChildRepositioned(ManualDtmOperation operation, string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor);

        protected abstract void SetChildrenAddresses(ManualDtmOperation<FdtList<DeviceAddressInfo>> operation, string channelId, FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress);
    }
}
