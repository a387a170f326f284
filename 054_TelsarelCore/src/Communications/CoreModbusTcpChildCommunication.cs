/*
 * Manages Modbus TCP child connections behind a gateway, each child owning its own TcpClient
 * created through the CoreModbusTcpCommunicationController that CoreDeviceCommunication must be.
 * Connect opens the socket and stores it in OpenChildConnections under the request's system tag.
 * Transaction and Disconnect later look the entry up by communication reference. Transaction
 * reconnects a dropped socket and sends each request while carrying the Modbus transaction
 * identifier across calls. The gateway-level connection is opened when the first child connects
 * and closed when the last one disconnects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Communication.Modbus;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Exceptions;
using Cynorix.Dtm.Network.Modbus;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Cynorix.Dtm.CommonComponent.Contract;
using System.Net.Sockets;

namespace Telsarel.Core.Communications
{
    public class CoreModbusTcpChildCommunication : CoreGatewayChildCommunication
    {

        private static readonly ICoreLogger Logger = LogManager<CoreModbusTcpChildCommunication>.GetLogger();

        public CoreModbusTcpChildCommunication(ICoreDeviceModel coreDeviceModel) : base(coreDeviceModel)
        {
        }

        


        protected override ConnectResponse Connect(DtmOperationCancellationToken cancellationToken, string channelId,ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback)
        {
            ModbusConnectRequest modbusRequest = (ModbusConnectRequest)request;

            // TcpConnect uses port 502 when none is given, waits up to 5000 ms, and returns null
            // on timeout or error.
            TcpClient newTcpClient = ((CoreModbusTcpCommunicationController)this.CoreDeviceCommunication).TcpConnect((ModbusDeviceTcpAddress)modbusRequest.Address);

            // Failing here adds no entry and leaves the gateway connection untouched.
            if (newTcpClient == null) { 
                Logger.Error("Connect fail: TCP Client instance is null", "Connect");
                return null;
            }

            // Only the first child triggers the gateway connect, and Wait blocks until it
            // finishes.
            if (!OpenChildConnections.Any())
            {
                //link controller id only for gw communication
                this.CoreDeviceCommunication.Connect((Cynorix.Dtm.ConnectMode)2).Wait();
            }

            CoreModbusTcpChildConnection childConnection = new CoreModbusTcpChildConnection((ModbusDeviceTcpAddress)modbusRequest.Address, abortCallback, default, newTcpClient);
            // Transaction and Disconnect index this collection by communication reference, so that
            // reference must equal the DtmSystemTag used as the key here.
            this.OpenChildConnections.Add(modbusRequest.DtmSystemTag, (channelId, childConnection));

            return new ModbusConnectResponse(modbusRequest.DtmSystemTag, modbusRequest.Address);
        }

        

        protected override FdtList<TransactionResponse> Transaction(DtmOperationCancellationToken cancellationToken, string channelId,FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            FdtList<TransactionResponse> transactionResponses = new  FdtList<TransactionResponse>();

            // If the stored details are not a CoreModbusTcpChildConnection, this is null, every
            // request is skipped and an empty list is returned.
            CoreModbusTcpChildConnection childConnection = OpenChildConnections[communicationReference].ConnectionDetails as CoreModbusTcpChildConnection;

            //check childConnection status
            if(childConnection != null && !childConnection.TcpClientInstance.Connected)
            {
                Logger.Warning("TCP Client instance not valid", "Transaction");
                //retry the connect in case gateway dcp-off
                ((CoreModbusTcpCommunicationController)this.CoreDeviceCommunication).TcpDisConnect(childConnection.TcpClientInstance);
                // If reconnecting fails, the old closed client stays in place and each request
                // then fails inside HandleCommunicationRequests, which returns null.
                TcpClient newTcpClient = ((CoreModbusTcpCommunicationController)this.CoreDeviceCommunication).TcpConnect((ModbusDeviceTcpAddress)childConnection.Address);
                if (newTcpClient != null)
                {
                    childConnection.TcpClientInstance = newTcpClient;
                    // A fresh socket restarts the transaction identifier at 0.
                    childConnection.TransactionIdentifier = 0;
                }
            }

            foreach (var request in (List<TransactionRequest>)requests)
            {
                if (childConnection != null)
                {
                    // A property cannot be passed by ref, so a local copy is advanced and written
                    // back. The controller increments it once per attempt, wrapping 65535 to 0;
                    // for example, identifier 7 with two attempts comes back as 9.
                    ushort transId = childConnection.TransactionIdentifier;
                    TransactionResponse transactionResponse = ((CoreModbusTcpCommunicationController)this.CoreDeviceCommunication).HandleCommunicationRequests(request, childConnection.TcpClientInstance, ((ModbusDeviceTcpAddress)childConnection.Address).SlaveAddress, ref transId);
                    childConnection.TransactionIdentifier = transId;

                    // Only non-null responses are added, so the returned list can be shorter than
                    // the request list and carries no entry for failed requests.
                    if (transactionResponse!=null)
                    {
                        Logger.Warning("Communication response is valid", "Transaction");
                        transactionResponse.CommunicationReference = communicationReference;
                        // Tying the response to the request id lets the caller match results
                        // despite the gaps.
                        transactionResponse.Id = request.Id;
                        transactionResponse.ErrorInformation = null;

                        //Add to transaction response list
                        transactionResponses.Add(transactionResponse);
                    }
                    else
                    {
                        Logger.Warning("Communication response is INVALID", "Transaction");
                        if (transactionResponse != null)
                        {
                            transactionResponse.CommunicationReference = communicationReference;
                            transactionResponse.Id = request.Id;
                            transactionResponse.ErrorInformation = new CommunicationError();
                        }
                    }
                }
            }

            //If we have reached the end, return the transaction response
            return transactionResponses;
        }

        protected override DisconnectResponse Disconnect(string channelId,DisconnectRequest request, ProgressCallback progress)
        {
            ModbusDisconnectRequest modbusRequest = (ModbusDisconnectRequest)request;

            ((CoreModbusTcpCommunicationController)this.CoreDeviceCommunication).TcpDisConnect(((CoreModbusTcpChildConnection)OpenChildConnections[modbusRequest.CommunicationReference].ConnectionDetails).TcpClientInstance);

            if (OpenChildConnections.Any())
            {
                OpenChildConnections.Remove(request.CommunicationReference);
            }

            // Once the last child is gone the gateway connection is closed; the next Connect
            // reopens it.
            if (!OpenChildConnections.Any())
            {
                //link controller id only for gw communication
                this.CoreDeviceCommunication.Disconnect().Wait();
            }

            return new ModbusDisconnectResponse(request.CommunicationReference);
        }

    }

}
