/*
 * Abstract base that runs port-info retrieval as a scheduled operation. BeginGetPortInfo queues a
 * ManualDtmOperation around the subclass's GetPortInfo, and EndGetPortInfo returns that
 * operation's result.
 */
using System;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;

namespace SydaRio.DtmManager.FdtIntegration
{
	public abstract class PortsBase : IPorts
	{
		private readonly IDtmOperationController _scheduler;
		private readonly DtmOperationExecutionType _operationExecutionType;

		// -------------------------------------------------------------------------------------------------

		protected PortsBase(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
		{
			_scheduler = scheduler;
			_operationExecutionType = operationExecutionType;
		}

		// -------------------------------------------------------------------------------------------------

		public IAsyncResult BeginGetPortInfo(AsyncCallback callback, object asyncState)
		{
			// GetPortInfo is passed as a method group, so the subclass method runs when the
			// scheduler executes the operation. Unlike the hardware scan, no group name is given.
			ManualDtmOperation<PortInfo> portInfoOperation = new ManualDtmOperation<PortInfo>("GetPortInfo", GetPortInfo, callback, asyncState);
			_scheduler.Start(portInfoOperation, _operationExecutionType);
			return portInfoOperation;
		}

		// -------------------------------------------------------------------------------------------------

		public PortInfo EndGetPortInfo(IAsyncResult asyncResult)
		{
			// The cast is to the base DtmOperation<PortInfo>, so any such operation is accepted,
			// not only the manual one that BeginGetPortInfo created. Null or any other result gets
			// an ArgumentException.
			var operation = asyncResult as DtmOperation<PortInfo>;

			if (asyncResult == null || operation == null)
			{
				throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
			}

			return operation.GetResult();
		}

		// -------------------------------------------------------------------------------------------------

		public abstract void GetPortInfo(ManualDtmOperation<PortInfo> operation);
	}
}
