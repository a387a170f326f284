/*
 * Reads and writes the device lock value in a single Modbus holding register. The register address
 * is taken once at construction from the "LockDevice" bus mapping, and the same key is passed to
 * LockingServiceAsyncBase, which decides when the two overrides run. Both overrides send one
 * request through the given device connection.
 */
using System.Threading.Tasks;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using SydaRio.DtmManager.Parameter.Model;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    internal sealed class GwtLockingService : LockingServiceAsyncBase<ModbusTransactionRequest, ModbusTransactionResponse>
    {
        private readonly ushort _deviceLockAddress;

        public GwtLockingService(
        IBusMappings busMappings,
        IInternalModbusCommunication communication,
        IEventAggregator eventAggregator,
        OnlineParameterModel onlineDataset,
        IDtmLogger logger) : base(onlineDataset, communication, eventAggregator, logger, "LockDevice")
        {
            _deviceLockAddress = busMappings.ModbusMappings["LockDevice"].StartAddress;
        }

        protected override async Task<ushort> ReadLockRegisterAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, System.Threading.CancellationToken cancellationToken)
        {
            // Reads one register from the lock address and returns its first value.
            var lockingRequestResponse = await deviceConnection.CommunicationRequestAsync(new ModbusReadHoldingRegistersRequest(_deviceLockAddress, 1), cancellationToken).ConfigureAwait(false);

            // A response of the wrong type, or one carrying ErrorInformation, becomes
            // FdtCommunicationErrorException; the read value is never returned in that case.
            if (!(lockingRequestResponse is ModbusReadHoldingRegistersResponse responseWord) || responseWord.ErrorInformation != null)
            {
                throw new Fdt.FdtCommunicationErrorException();
            }

            return responseWord.RegisterValues[0];
        }

        protected override async Task WriteLockRegisterAsync(IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> deviceConnection, ushort newLockValue, System.Threading.CancellationToken cancellationToken)
        {
            // Writes the new lock value as a one-element array with Write Multiple Registers,
            // starting at the same address.
            var writeResponse = await deviceConnection.CommunicationRequestAsync(new ModbusWriteMultipleRegistersRequest(_deviceLockAddress, new[] {newLockValue}), cancellationToken).ConfigureAwait(false);

            // As with reads, an unexpected response type or any error information throws
            // FdtCommunicationErrorException.
            if (!(writeResponse is ModbusWriteMultipleRegistersResponse responseWord) || responseWord.ErrorInformation != null)
            {
                throw new Fdt.FdtCommunicationErrorException();
            }
        }
    }
}
