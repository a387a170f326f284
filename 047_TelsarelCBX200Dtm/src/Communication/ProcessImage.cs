/*
 * Process image support runs in manual execution mode but provides no data. The get and set
 * operations fault the passed operation with NotImplementedException. InitializeBusMasterInfo
 * instead throws that exception directly to its caller, so callers of the two operations see a
 * failed result while callers of the initializer see an exception.
 */
using System;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.ProcessImage;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;

namespace Telsarel.CBX200.Dtm.Communication
{
    public class ProcessImage : ProcessImageBase
    {
        public ProcessImage(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Manual)
        {
        }

        protected override FdtList<BusMasterInfo> InitializeBusMasterInfo()
        {
            throw new NotImplementedException();
        }

        protected override void GetProcessImageInfo(
            ManualDtmOperation<ProcessImageInfo> operation,
            string masterId,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback progressCallback)
        {
            operation.SetException(new NotImplementedException());
        }

        protected override void SetProcessImageInfo(
            ManualDtmOperation operation,
            string masterId,
            ProcessImageInfo processImageDescription,
            DtmOperationCancellationToken cancellationToken,
            ProgressCallback progressCallback)
        {
            operation.SetException(new NotImplementedException());
        }
    }
}
