using System;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// The members of the standard's hardware information (joined with the runtime's interface): the core
    /// DTM runs no hardware scan of its own, so a scan ends with an operation-failed error.
    /// </summary>
    public partial class CoreHardwareInformation
    {
        public IAsyncResult BeginHardwareScan(Guid protocolId, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation<DeviceScanInfo>("HardwareScan",
                (dtmOperation, token) => dtmOperation.SetException(new FdtOperationFailedException("The DTM offers no hardware scan.")),
                callback, asyncState);
            new DtmOperationController().Start(operation, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Synchronous);
            return operation;
        }

        public void CancelHardwareScan(IAsyncResult asyncResult)
        {
            ((DtmOperation)asyncResult).Cancel();
        }

        public DeviceScanInfo EndHardwareScan(IAsyncResult asyncResult)
        {
            return ((DtmOperation<DeviceScanInfo>)asyncResult).GetResult();
        }
    }
}
