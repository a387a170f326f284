using System;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Fdt;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// The Modbus TCP communication DTM has no connection of its own: each child connection opens its
    /// own TcpClient (TcpConnect) and sends through HandleCommunicationRequests with that client.
    /// Disconnecting closes the clients of all open child connections; the DTM has no device
    /// parameters to read or write.
    /// </summary>
    public partial class CoreModbusTcpCommunicationController
    {
        public override Task<ConnectResponse> Connect(ConnectMode onlineConnectMode)
        {
            return Task.FromResult<ConnectResponse>(null);
        }

        public override Task<DisconnectResponse> Disconnect()
        {
            if (CoreDeviceModel.ChildCommunicationChannel?.Communication is CoreGatewayChildCommunication communication)
            {
                foreach (var connection in communication.OpenChildConnections.Values.Select(c => c.ConnectionDetails).OfType<CoreModbusTcpChildConnection>())
                    TcpDisConnect(connection.TcpClientInstance);
            }
            return Task.FromResult<DisconnectResponse>(null);
        }

        public override AbortMessage GetAbortMessage(Guid communicationRef)
        {
            return new ModbusAbortMessage(communicationRef, new FdtList<AbortDetails>(new AbortDetails("Modbus TCP connection closed", GetType().Name)));
        }

        public override void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
        }

        public override void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress)
        {
        }

        public override DeviceStatus ReadDeviceStatus()
        {
            return new DeviceStatus(StatusFlag.READY | StatusFlag.OK);
        }

        public override FdtList<TransactionResponse> HandleCommunicationRequests(FdtList<TransactionRequest> transactionRequest, bool sequentialRequests = true, byte maxRetryCount = 1)
        {
            throw new NotSupportedException("Modbus TCP requests are sent through a child connection's TcpClient.");
        }
    }
}
