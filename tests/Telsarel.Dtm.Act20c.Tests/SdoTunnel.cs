using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;
using Telsarel.Dtm.Common.BusinessLogic.Communication;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>
    /// The parent channel of a CM module: the gateway's In-Rail-Bus, which carries each CANopen SDO
    /// request as a Modbus MEI 0x0D request over Modbus TCP to 127.0.0.1.
    /// </summary>
    internal class SdoTunnel : IChildCommunication, IDeviceConnection<ModbusTransactionRequest, ModbusTransactionResponse>, IDisposable
    {
        private readonly TcpClient _client;
        private readonly Dictionary<Guid, byte> _nodes = new Dictionary<Guid, byte>();
        private ushort _transactionId;

        public SdoTunnel(int port)
        {
            _client = new TcpClient("127.0.0.1", port);
        }

        public IBusMappings BusMappings => null;
        public bool NullCommunicationLogging { get; set; }

        public IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            var reference = Guid.NewGuid();
            lock (_nodes)
                _nodes[reference] = ((CanOpenConnectRequest)request).Address.Address;
            return Done<ConnectResponse>(new CanOpenConnectResponse(reference), callback);
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult) => ((Task<ConnectResponse>)asyncResult).Result;

        public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            byte node;
            lock (_nodes)
                node = _nodes[communicationReference];
            var task = Task.Run(async () =>
            {
                var responses = new FdtList<TransactionResponse>();
                foreach (var sdo in request.Cast<CanOpenTransactionRequest>())
                {
                    var type = sdo is CanOpenSdoDownloadRequest ? CanOpenDefinitions.CanOpenType.SdoDownload : CanOpenDefinitions.CanOpenType.SdoUpload;
                    responses.Add(await ModbusCanOpenInterconnectionAsync.PerformSdoCommunicationAsync(this, type, sdo, communicationReference, node, CancellationToken.None).ConfigureAwait(false));
                }
                return responses;
            });
            task.ContinueWith(t => callback?.Invoke(t));
            return task;
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult) => ((Task<FdtList<TransactionResponse>>)asyncResult).Result;

        public IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            lock (_nodes)
                _nodes.Remove(request.CommunicationReference);
            return Done<DisconnectResponse>(new CanOpenDisconnectResponse(request.CommunicationReference), callback);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult) => ((Task<DisconnectResponse>)asyncResult).Result;

        public void CancelConnect(IAsyncResult asyncResult) => throw new NotSupportedException();

        public void CancelCommunicationRequest(IAsyncResult asyncResult) => throw new NotSupportedException();

        /// <summary>Modbus TCP: one MEI request per frame, answered in turn.</summary>
        public Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestAsync(IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken)
        {
            var responses = new List<ModbusTransactionResponse>();
            lock (_client)
            {
                var stream = _client.GetStream();
                foreach (var mei in request.Cast<ModbusEncapsulatedInterfaceTransportRequest>())
                {
                    var pdu = new[] { (byte)43, mei.MeiType }.Concat(mei.MeiData).ToArray();
                    _transactionId++;
                    var frame = new[] { (byte)(_transactionId >> 8), (byte)_transactionId, (byte)0, (byte)0, (byte)((pdu.Length + 1) >> 8), (byte)(pdu.Length + 1), (byte)1 }.Concat(pdu).ToArray();
                    stream.Write(frame, 0, frame.Length);
                    var header = Read(stream, 7);
                    var answer = Read(stream, (header[4] << 8 | header[5]) - 1);
                    responses.Add(answer[0] == 43
                        ? (ModbusTransactionResponse)new ModbusEncapsulatedInterfaceTransportResponse(mei.CommunicationReference, answer[1], answer.Skip(2).ToArray())
                        : new ModbusExceptionResponse(mei.CommunicationReference, ModbusServiceEnum.EncapsulatedInterfaceTransport, answer[1]));
                }
            }
            return Task.FromResult<IEnumerable<ModbusTransactionResponse>>(responses);
        }

        private static byte[] Read(NetworkStream stream, int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
                read += stream.Read(buffer, read, count - read);
            return buffer;
        }

        private static Task<T> Done<T>(T value, AsyncCallback callback)
        {
            var task = Task.FromResult(value);
            callback?.Invoke(task);
            return task;
        }

        public void Dispose() => _client.Close();
    }
}
