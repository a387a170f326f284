/*
 * Online operation for this device whose device status read contacts no device and only reports a
 * fixed status; everything else comes from the shared online operation.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.FdtIntegration;
using DeviceModelBase = Telsarel.Dtm.Common.BusinessLogic.DeviceModelBase;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Communication
{
    public class Act20pPriveLorOnlineOperation : OnlineOperation
    {
        public Act20pPriveLorOnlineOperation(DeviceModelBase deviceModel, ISyncService syncService) 
            : base(deviceModel, syncService)
        {
        }

        protected override void ReadDeviceStatus(ManualDtmOperation<DeviceStatus> operation, ProgressCallback progressCallback)
        {
            if (operation == null)
            {
                throw new ArgumentNullException(nameof(operation));
            }

            // Every call yields the same status, carrying only AnyProblemFoundDuringConfiguration;
            // a null operation throws before that and gets no result.
            var deviceStatus = new DeviceStatus(StatusFlag.AnyProblemFoundDuringConfiguration);

            operation.SetResult(deviceStatus);
        }
    }
}
