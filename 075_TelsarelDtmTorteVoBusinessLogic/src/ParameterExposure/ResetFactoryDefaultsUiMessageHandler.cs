/*
 * Handles the reset request in five steps. It opens a connection through the communication
 * provider and reads the factory calibration registers in one Modbus read. It then writes them
 * back in chunks of at most WriteRegistersMaximum registers and closes any connection it opened.
 * Any other request goes to the base handler. Failures come back as an ErrorResponse rather than
 * being thrown.
 */
using System;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Fdt;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.TorteVo.Shared.Messages;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Restores the factory calibration: the device's factory calibration block (registers 17 to 34)
    /// is copied into its calibration block (48 to 65), which holds the same ranges in the same order.
    /// </summary>
    public class ResetFactoryDefaultsUiMessageHandler : OnlineUiMessageHandlerBase
    {
        private const ushort FactoryCalibrationStart = 17;
        private const ushort CalibrationStart = 48;
        /// <summary>
        /// Both blocks have this many registers, so one count serves the read and the writes.
        /// </summary>
        private const ushort CalibrationRegisters = 18;

        /// <summary>The device takes at most this many registers in one write.</summary>
        private const int WriteRegistersMaximum = 8;

        public ResetFactoryDefaultsUiMessageHandler(DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        protected override DtmResponseMessage ProcessRequest(DtmRequestMessage request, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback)
        {
            return request is ResetFactoryDefaultsRequest ? Reset() : base.ProcessRequest(request, progressCallback);
        }

        private DtmResponseMessage Reset()
        {
            var provider = DeviceModel.CommunicationProvider;
            // The connection stays Guid.Empty until GetConnection returns, so the finally block
            // closes only a connection that was obtained.
            Guid connection = Guid.Empty;
            try
            {
                connection = provider.EndGetConnection(provider.BeginGetConnection(null, null));
                // A response of any other type comes back null from the as cast and is reported as
                // an error.
                var factoryCalibration = Transact(connection, new ModbusReadHoldingRegistersRequest(FactoryCalibrationStart, CalibrationRegisters)) as ModbusReadHoldingRegistersResponse;
                if (factoryCalibration == null)
                {
                    return new ErrorResponse("The device did not send its factory calibration.");
                }

                // With 18 registers and chunks of 8, offset runs 0, 8, 16, and the writes cover 8,
                // 8 and 2 registers starting at 48, 56 and 64. If a later write is refused, the
                // chunks already written stay on the device.
                for (var offset = 0; offset < CalibrationRegisters; offset += WriteRegistersMaximum)
                {
                    var values = factoryCalibration.RegisterValues.Skip(offset).Take(WriteRegistersMaximum).ToArray();
                    if (!(Transact(connection, new ModbusWriteMultipleRegistersRequest((ushort)(CalibrationStart + offset), values)) is ModbusWriteMultipleRegistersResponse))
                    {
                        return new ErrorResponse("The device refused the calibration.");
                    }
                }

                return new ResetFactoryDefaultsResponse();
            }
            catch (Exception exception)
            {
                return new ErrorResponse(exception.Message);
            }
            finally
            {
                if (connection != Guid.Empty)
                {
                    provider.EndCloseConnection(provider.BeginCloseConnection(connection, null));
                }
            }
        }

        private TransactionResponse Transact(Guid connection, TransactionRequest request)
        {
            var provider = DeviceModel.CommunicationProvider;
            // Sends a one-request list on the open connection, blocks on the begin/end pair and
            // returns the first response.
            return provider.EndCommunicationRequest(provider.BeginCommunicationRequest(new FdtList<TransactionRequest> { request }, connection, null, null, null))[0];
        }
    }
}
