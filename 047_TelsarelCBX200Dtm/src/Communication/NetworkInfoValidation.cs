/*
 * Network info validation runs in manual execution mode, and each request completes at once by
 * setting NotImplementedException on the operation, so callers get a faulted result rather than a
 * thrown exception.
 */
using System;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Communication;

namespace Telsarel.CBX200.Dtm.Communication
{
    public class NetworkInfoValidation : NetworkInfoValidationBase
    {
        public NetworkInfoValidation(DeviceModel deviceModel) : base(deviceModel, DtmOperationExecutionType.Manual)
        {
        }

        protected override void ValidateNetworkInfo(
            ManualDtmOperation<bool> operation,
            DtmOperationCancellationToken token,
            Fdt.ProgressCallback progressCallback,
            NetworkDataInfo networkDataInfo)
        {
            operation.SetException(new NotImplementedException());
        }
    }
}
