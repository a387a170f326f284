/*
 * Implements device locking over CANopen by reading and writing a 16-bit lock register through SDO
 * transfers. The constructor passes the key "LockDevice" to the locking base class and uses the
 * same key to fetch the register's bus mapping. That mapping then supplies index, subindex, length
 * and encoded data to both transfers. The two overrides provide the register access the base class
 * works with, and each throws FdtCommunicationErrorException when the device gives no usable
 * response.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
    internal class CmLockingService : LockingServiceAsyncBase<CanOpenTransactionRequest, CanOpenTransactionResponse>
    {
        /// <summary>
        /// Resolved once in the constructor and shared by reads and writes, so both always address
        /// the same object dictionary entry.
        /// </summary>
        private readonly CanOpenMapping _lockDeviceBusMapping;

        public CmLockingService(IBusMappings busMappings, IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> communication, IEventAggregator eventAggregator, OnlineParameterModel onlineDataset, IDtmLogger logger)
            : base(onlineDataset, communication, eventAggregator, logger, "LockDevice")
        {
            _lockDeviceBusMapping = busMappings.CanOpenMappings["LockDevice"];
        }

        protected override async Task<ushort> ReadLockRegisterAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> deviceConnection, CancellationToken cancellationToken)
        {
            CanOpenSdoUploadRequest request = new CanOpenSdoUploadRequest(_lockDeviceBusMapping.Index, _lockDeviceBusMapping.SubIndex, (byte)_lockDeviceBusMapping.Length, 0, _lockDeviceBusMapping.EncodedData);
            // The as cast turns a response of any other type into null, which is then handled
            // exactly like a response carrying SDO error information.
            var response = await deviceConnection.CommunicationRequestAsync(request, cancellationToken).ConfigureAwait(false) as CanOpenSdoUploadResponse;
            if (response == null || response.ErrorInformation != null)
            {
                // A missing reply and an SDO error produce the same exception, and the error
                // details from the response are not passed on.
                throw new Fdt.FdtCommunicationErrorException();
            }

            // Decodes the uploaded bytes into the lock value; WriteLockRegisterAsync encodes with
            // the matching ConvertFromUInt16, so a value written and read back round-trips through
            // the same converter pair.
            return CanOpenConverter.ConvertToUInt16(response.SdoData);
        }

        protected override async Task WriteLockRegisterAsync(IDeviceConnection<CanOpenTransactionRequest, CanOpenTransactionResponse> deviceConnection, ushort newLockValue, CancellationToken cancellationToken)
        {
            var lockMessage = CanOpenConverter.ConvertFromUInt16(newLockValue);
            CanOpenSdoDownloadRequest downloadRequest = new CanOpenSdoDownloadRequest(_lockDeviceBusMapping.Index, _lockDeviceBusMapping.SubIndex, lockMessage, _lockDeviceBusMapping.EncodedData, (ushort)_lockDeviceBusMapping.Length, 0);
            var response = await deviceConnection.CommunicationRequestAsync(downloadRequest, cancellationToken).ConfigureAwait(false) as CanOpenSdoDownloadResponse;
            // A successful download returns nothing; only a missing, mistyped or erroneous
            // response is reported, again without the SDO error details.
            if (response == null || response.ErrorInformation != null)
            {
                throw new Fdt.FdtCommunicationErrorException();
            }
        }
    }
}
