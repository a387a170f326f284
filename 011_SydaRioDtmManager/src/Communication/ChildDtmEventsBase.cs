/*
 * Turns each IChildDtmEvents notification about a child DTM into a named DtmOperation. It starts
 * that operation on the injected operation controller under one shared group, using the execution
 * type fixed at construction. The operation's delegate ignores its context and forwards the
 * captured arguments to the matching protected abstract handler. Subclasses therefore only
 * implement the handlers and never deal with scheduling.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace SydaRio.DtmManager.Communication
{
    public abstract class ChildDtmEventsBase : IChildDtmEvents
    {
        private readonly DtmOperationExecutionType _operationExecutionType;

        private readonly IDtmOperationController _scheduler;

        /// <summary>
        /// All seven notifications are started under this same group name.
        /// </summary>
        private const string ChildDtmEventsGroup = "ChildDtmEventsGroup";

        void IChildDtmEvents.AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
            // The lambda captures the two Guids; the handler runs with these values whenever the
            // controller executes the operation.
            var operation = new DtmOperation("AddressInfoChanged", context => AddressInfoChanged(childDtmSystemTag, protocolId));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        void IChildDtmEvents.NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            // The list is captured by reference, not copied, so changes the caller makes to it
            // before the operation runs are seen by the handler.
            var operation = new DtmOperation("NetworkDataInfoChanged", context => NetworkDataInfoChanged(childDtmSystemTag, protocolId, changedNetworkDataItems));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        void IChildDtmEvents.ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            var operation = new DtmOperation("ProcessDataInfoChanged", (context) => ProcessDataInfoChanged(childDtmSystemTag, protocolId, changedIOSignalInfos));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        void IChildDtmEvents.InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            // The operation name passed here equals the interface method name, as in every method
            // of this class.
            var operation = new DtmOperation("InstanceDataInfoChanged", (context) => InstanceDataInfoChanged(childDtmSystemTag, changedAccessibleData));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        void IChildDtmEvents.InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            var operation = new DtmOperation("InstanceDataValueChanged", (context) => InstanceDataValueChanged(childDtmSystemTag, changedAccessibleData));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        void IChildDtmEvents.DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            var operation = new DtmOperation("DeviceDataInfoChanged", (context) => DeviceDataInfoChanged(childDtmSystemTag, changedAccessibleData));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        void IChildDtmEvents.GeneralChildDataChanged(Guid childDtmSystemTag)
        {
            // Only the system tag is passed on; this notification carries no list of changed
            // items.
            var operation = new DtmOperation("GeneralChildDataChanged", (context) => GeneralChildDataChanged(childDtmSystemTag));
            _scheduler.Start(ChildDtmEventsGroup, operation, _operationExecutionType);
        }

        /// <summary>
        /// Neither argument is checked; the scheduler is first used when a notification arrives.
        /// </summary>
        protected ChildDtmEventsBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            _scheduler = scheduler;
            _operationExecutionType = operationExecutionType;
        }

        /// <summary>
        /// Handlers are only invoked from the operations started above, never directly by the
        /// interface methods.
        /// </summary>
        protected abstract void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId);

        protected abstract void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);

        protected abstract void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);

        protected abstract void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);

        protected abstract void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);

        protected abstract void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);

        protected abstract void GeneralChildDataChanged(Guid childDtmSystemTag);
    }
}
