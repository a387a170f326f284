/*
 * Provides port information asynchronously. BeginGetPortInfo wraps the derived GetPortInfo in a
 * ManualDtmOperation producing PortInfo, starts it on the controller with the execution type fixed
 * at construction, and returns it as the IAsyncResult for EndGetPortInfo.
 */
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;

namespace SydaRio.DtmManager.FdtIntegration
{
    public abstract class PortsBase : IPorts
    {
        private readonly IDtmOperationController _scheduler;
        private readonly DtmOperationExecutionType _operationExecutionType;

        public abstract void GetPortInfo(ManualDtmOperation<PortInfo> operation);

        protected PortsBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
        {
            _scheduler = scheduler;
            _operationExecutionType = operationExecutionType;
        }

        public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<PortInfo>("GetPortInfo", GetPortInfo, callback, asyncState);
            // Unlike the hardware scan, this operation is started without a group name.
            _scheduler.Start(operation, _operationExecutionType);
            return operation;
        }

        public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
        {
            // Casts to DtmOperation<PortInfo> rather than ManualDtmOperation<PortInfo>. A null or
            // non-matching IAsyncResult throws ArgumentException.
            var operation = asyncResult as DtmOperation<PortInfo>;
            if(operation == null)
            {
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
            }
            return operation.GetResult();
        }
    }
}
