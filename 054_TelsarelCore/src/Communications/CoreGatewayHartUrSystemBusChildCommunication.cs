/*
 * Implements HART child communication carried over the system bus. Connect and disconnect only add
 * or remove an entry in OpenChildConnections, while each HART command becomes an acyclic write of
 * the command data followed by an acyclic read of the reply. The port comes from the numeric
 * suffix of the channel id plus one, the device index from the stored HART short address, and the
 * sub-index from the command number. The read reply is parsed at fixed byte offsets into a
 * HartTransactionResponse; a request whose write or read does not check out is skipped, so the
 * result list can hold fewer entries than the request list, or none.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Hart;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network.Hart;
using System;
using System.Linq;
using Telsarel.Datatypes.URSystemBus.Communication;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Communications
{
    public class CoreGatewayHartUrSystemBusChildCommunication : CoreGatewayChildCommunication
    {
        /// <summary>
        /// Bits 1 and 2 (value 6) of reply byte 0; the frame counts as a burst frame unless both
        /// bits are set, e.g. 0x06 or 0x07 gives false and 0x02 gives true.
        /// </summary>
        const byte HartAckFrameIndentifierMask = 1 << 1 | 1 << 2; // == 6
        /// <summary>
        /// Bit 4 (0x10) of reply byte 8 selects how that byte is reported: when set, e.g. 0x90, 144
        /// goes into CommunicationStatus and 0 into CommandStatus; when clear, e.g. 0x05, 5 goes
        /// into CommandStatus and CommunicationStatus stays null.
        /// </summary>
        const byte HartCommunicationErrorMask = 1 << 4;

        private static readonly ICoreLogger Logger = LogManager<CoreGatewayHartUrSystemBusChildCommunication>.GetLogger();

        public CoreGatewayHartUrSystemBusChildCommunication(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        protected override ConnectResponse Connect(DtmOperationCancellationToken cancellationToken, string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback)
        {
            // Direct cast: a ConnectRequest of any other type throws InvalidCastException.
            var connectRequest = (HartConnectRequest) request;
           
            var newConnection = new Interfaces.CoreChildConnection(connectRequest.Address, abortCallback, connectRequest.DtmSystemTag);

            // The DtmSystemTag becomes the communication reference used by later transactions and
            // by Disconnect; Dictionary.Add throws ArgumentException if the tag is already
            // present.
            this.OpenChildConnections.Add(connectRequest.DtmSystemTag, (channelId, newConnection));

            // A missing preamble count is reported as 5.
            return new HartConnectResponse(connectRequest.DtmSystemTag, connectRequest.PreambleCount ?? 5, true, connectRequest.Address);
        }
                      
        protected override FdtList<TransactionResponse> Transaction(DtmOperationCancellationToken cancellationToken, string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            Logger.Info($"Begin Transaction: {channelId}", nameof(Transaction));
            var transactionResponseList = new FdtList<TransactionResponse>();


            // The typed foreach casts each element, so a non-HART request in the list throws
            // InvalidCastException and ends the whole transaction.
            foreach (HartTransactionRequest hartTransactionRequest in requests)
            {
                // The port is the last space-separated token of channelId plus one, e.g. "Channel
                // 3" gives 4; a non-numeric suffix makes Convert.ToByte throw.
                var sysbusWriteReq = new SystemBusIoLinkCallAcyclicWriteRequest
                {
                    Port = (byte)(Convert.ToByte(channelId.Split(' ').Last()) + 1),
                    DevIndex = (ushort)((HartDeviceAddress)(this.OpenChildConnections[communicationReference].Item2.Address)).ShortAddress,
                    SubIndex = hartTransactionRequest.CommandNumber,
                    Data = hartTransactionRequest.CommunicationData
                };

                // Each request is sent on its own; only the first response of the expected type is
                // used, and null means none came back.
                var writeResponse = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest>()
                {
                    sysbusWriteReq
                }).OfType<SystemBusIoLinkCallAcyclicWriteResponse>().FirstOrDefault();

                

                // The write reply must echo the port, device index and sub-index before the read
                // is issued.
                if (writeResponse != null && writeResponse.DevIndex == sysbusWriteReq.DevIndex && writeResponse.SubIndex == sysbusWriteReq.SubIndex && writeResponse.Port == sysbusWriteReq.Port)
                { 
                    var sysbusReadReq = new SystemBusIoLinkCallAcyclicReadRequest
                    {
                        Port = (byte)(Convert.ToByte(channelId.Split(' ').Last()) + 1),
                        DevIndex = (ushort)((HartDeviceAddress)(this.OpenChildConnections[communicationReference].Item2.Address)).ShortAddress,
                        SubIndex = hartTransactionRequest.CommandNumber,
                    };

                    var readResponse = CoreDeviceCommunication.HandleCommunicationRequests(new FdtList<TransactionRequest>()
                    {
                        sysbusReadReq
                    }).OfType<SystemBusIoLinkCallAcyclicReadResponse>().FirstOrDefault();

                    // A read reply that carries ErrorInformation is logged and skipped like a
                    // missing one.
                    if (readResponse != null && readResponse.ErrorInformation == null)
                    {
                        // A read reply whose echo does not match drops the request without any log
                        // entry.
                        if (readResponse.DevIndex == sysbusWriteReq.DevIndex && readResponse.SubIndex == sysbusWriteReq.SubIndex && readResponse.Port == sysbusWriteReq.Port)
                        {
                            // Byte 7 is the length counted from byte 8: two status bytes, then the
                            // payload. E.g. byte 7 = 5 needs at least 13 bytes and yields a 3-byte
                            // payload from index 10; byte 7 below 2, or fewer than 10 bytes, is
                            // rejected.
                            if (readResponse.Data == null
                                || readResponse.Data.Count() < 10
                                || readResponse.Data[7] < 2
                                || readResponse.Data.Count() < 8 + readResponse.Data[7])
                            {
                                Logger.Error("Incomplete sysbus ReadResponse data", nameof(Transaction));
                                continue;
                            }

                            // Byte 9 seeds HartStatus and byte 8 is split by the communication
                            // error mask; the command number is taken from the reply's sub-index.
                            var transactionResponse = new HartTransactionResponse
                            {
                                CommunicationReference = communicationReference,
                                CommandNumber = readResponse.SubIndex,
                                BurstFrame = (readResponse.Data[0] & HartAckFrameIndentifierMask) != HartAckFrameIndentifierMask,
                                Status = new HartStatus(readResponse.Data[9])
                                {
                                    CommandStatus = ((readResponse.Data[8] & HartCommunicationErrorMask) != 0) ? 0 : readResponse.Data[8],
                                    CommunicationStatus = ((readResponse.Data[8] & HartCommunicationErrorMask) == 0) ? null : (int?) readResponse.Data[8],
                                },
                                CommunicationData = readResponse.Data.ToList().GetRange(10, readResponse.Data[7]-2).ToArray(),
                                ErrorInformation = null
                            };

                            transactionResponseList.Add(transactionResponse);
                        }
                    }
                    else
                        Logger.Error("Incorrect sysbus ReadResponse", nameof(Transaction));
                    
                }
                else
                    Logger.Error("Incorrect sysbus WriteResponse", nameof(Transaction));
            }
            Logger.Info($"END Transaction: {channelId}", nameof(Transaction));
            return transactionResponseList;
        }

        protected override DisconnectResponse Disconnect(string channelId, DisconnectRequest request, ProgressCallback progress)
        {
            // Dictionary.Remove returns false without throwing when the reference is absent;
            // BeginDisconnect has already checked that it is present.
            OpenChildConnections.Remove(request.CommunicationReference);
            
            return new HartDisconnectResponse(request.CommunicationReference);
        }
    }
}
