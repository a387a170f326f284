/*
 * Sends one CANopen SDO request to a gateway as a Modbus encapsulated interface transport (MEI)
 * message and turns the reply into a CANopen transaction response. BuildMeiRequest asks the shared
 * CanOpenFrame singleton for the CANopen byte stream and wraps it. PerformSdoCommunicationAsync
 * sends that request and resends it while the device answers with Modbus exception 5 or 6. It then
 * checks the MEI type and lets ExtractResults build the typed response. Upload data is recovered
 * by cutting off as many leading reply bytes as the request's MEI data held, so the request length
 * is passed from the request into ExtractResults.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Defines the Modbus CANopen interconnection
    /// </summary>
    public static class ModbusCanOpenInterconnectionAsync
    {
        /// <summary>
        /// Performs the SDO communication asynchronously.
        /// </summary>
        /// <param name="connection">The device connection.</param>
        /// <param name="requestType">Type of the request.</param>
        /// <param name="sdoRequest">The SDO request.</param>
        /// <param name="canOpenCommunicationReference">The can open communication reference.</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Used to extract the transaction result.</returns>
        /// <exception cref="System.Exception">Did not receive a valid reponse. Unexpected Modbus Exception Code</exception>
        /// <exception cref="System.Exception">Did not receive a valid response.</exception>
        public static async Task<CanOpenTransactionResponse> PerformSdoCommunicationAsync(
            IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse> connection,
            CanOpenDefinitions.CanOpenType requestType,
            CanOpenTransactionRequest sdoRequest,
            Guid canOpenCommunicationReference,
            byte nodeId,
            CancellationToken cancellationToken)
        {
            var modbusRequestMei = BuildMeiRequest(sdoRequest, nodeId, requestType);
            var runtimeStopWatch = Stopwatch.StartNew();
            var modbusResponse = await connection.CommunicationRequestAsync(modbusRequestMei, cancellationToken).ConfigureAwait(false);

            // The 30 s window starts after the first reply arrives, not before the first send, so
            // the total time can exceed 30 s by the first round trip.
            runtimeStopWatch.Restart();
            const int Modbus30SecTimeout = 30000;

            // Only exception codes 6 and 5 trigger a resend of the same request object; any other
            // response leaves the loop at once. Each resend uses the same cancellation token.
            while ((IsSlaveDeviceBusyException(modbusResponse) || IsModbusAcknowledgeException(modbusResponse)) && runtimeStopWatch.ElapsedMilliseconds < Modbus30SecTimeout)
            {
                modbusResponse = await connection.CommunicationRequestAsync(modbusRequestMei, cancellationToken).ConfigureAwait(false);
            }

            var meiResponse = modbusResponse as ModbusEncapsulatedInterfaceTransportResponse;
            if (meiResponse != null)
            {
                VerifyModbusResponse(modbusRequestMei, meiResponse);

                // Passing the request's MEI data length lets GetSdoResponseData skip that many
                // leading reply bytes. A 10-byte request and a 14-byte reply leave 4 data bytes; a
                // reply shorter than the request makes List.GetRange throw ArgumentException.
                var result = ExtractResults(meiResponse, requestType, modbusRequestMei.MeiData.Length);
                // Copying the request Id lets the response mappers find the originating request by
                // Id.
                result.Id = sdoRequest.Id;
                result.CommunicationReference = canOpenCommunicationReference;

                return result;
            }
            else
            {
                var exceptionResponse = modbusResponse as ModbusExceptionResponse;
                if (exceptionResponse != null)
                {
                    switch (exceptionResponse.ModbusExceptionCode)
                    {
                        // Reaching here with code 5 or 6 means the retry loop used up its 30 s
                        // while the device still reported acknowledge or busy.
                        case 0x5:
                        case 0x6:
                            throw new Exception("Timeout occured. Did no receive a valid response for 30 sec.");
                        default:
                            throw new Exception(string.Format("Did not receive a valid reponse. Unexpected Modbus Exception Code: {0}", exceptionResponse.ModbusExceptionCode));
                    }
                }
                else
                {
                    // Any response that is neither an MEI transport response nor a Modbus
                    // exception response ends here.
                    throw new Exception("Did not receive a valid response.");
                }
            }
        }

        /// <summary>
        /// Determines whether the response is Modbus acknowledge exception.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>
        ///   <c>true</c> if the response is Modbus acknowledge exception; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsModbusAcknowledgeException(ModbusTransactionResponse response)
        {
            var exceptionResponse = response as ModbusExceptionResponse;
            return exceptionResponse != null && exceptionResponse.ModbusExceptionCode == 5;
        }

        /// <summary>
        /// Determines whether the response is slave device busy exception.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>
        ///   <c>true</c> if the response is slave device busy exception; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsSlaveDeviceBusyException(ModbusTransactionResponse response)
        {
            var exceptionResponse = response as ModbusExceptionResponse;
            return exceptionResponse != null && exceptionResponse.ModbusExceptionCode == 6;
        }

        private static ModbusEncapsulatedInterfaceTransportRequest BuildMeiRequest(CanOpenTransactionRequest sdoRequest, byte nodeId, CanOpenDefinitions.CanOpenType requestType)
        {
            const byte CanOpenMeiType = 0x0D;
            // The CanOpenFrame singleton overwrites its shared header fields on every call, so the
            // encoded-data and access bits come only from this request.
            var data = CanOpenFrame.GetCanOpenFrame.GetByteStreamFromTransactionRequest(requestType, sdoRequest, nodeId);
            return new ModbusEncapsulatedInterfaceTransportRequest(CanOpenMeiType, data);
        }

        private static CanOpenTransactionResponse ExtractResults(ModbusEncapsulatedInterfaceTransportResponse meiResponse, CanOpenDefinitions.CanOpenType requestType, int meiRequestDataLength)
        {
            switch (requestType)
            {
                case CanOpenDefinitions.CanOpenType.SdoDownload:
                    VerifySdoDownload(meiResponse.MeiData);
                    return new CanOpenSdoDownloadResponse();
                case CanOpenDefinitions.CanOpenType.SdoUpload:
                    VerifySdoUpload(meiResponse.MeiData);
                    var sdoData = CanOpenFrame.GetCanOpenFrame.GetSdoResponseData(meiRequestDataLength, meiResponse.MeiData);
                    return new CanOpenSdoUploadResponse() { SdoData = sdoData };
                default:
                    throw new ArgumentOutOfRangeException("requestType");
            }
        }

        private static void VerifySdoDownload(byte[] data)
        {
        }

        private static void VerifySdoUpload(byte[] data)
        {
        }

        private static void VerifyModbusResponse(ModbusEncapsulatedInterfaceTransportRequest modbusRequest, ModbusEncapsulatedInterfaceTransportResponse modbusResponse)
        {
            // Only the MEI type is compared; the function code and the payload are not checked
            // here.
            if (modbusRequest.MeiType != modbusResponse.MeiType)
            {
                throw new Exception("MeiTypes of request and response don't match.");
            }
        }
    }
}
