// Device stand-in: a CBX adapter with a Modbus RTU device behind it. It takes CBX connect,
// transaction and disconnect requests on its channel; each transaction carries one RTU frame (unit
// address, PDU, CRC) that goes to the device, and the device's RTU answer comes back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;
using Telsarel.Datatypes.Cbx.Communication;

namespace FieldDevices
{
    public class CbxModbusAdapter : IChildCommunication
    {
        private readonly ModbusRegisterDevice _device;
        private readonly HashSet<Guid> _connections = new HashSet<Guid>();
        private readonly Func<byte[], byte[]> _answer;

        public CbxModbusAdapter(ModbusRegisterDevice device)
        {
            _device = device;
            _answer = AnswerRtu;
        }

        /// <summary>An adapter in front of a device that answers frames of its own protocol.</summary>
        public CbxModbusAdapter(Func<byte[], byte[]> answer)
        {
            _answer = answer;
        }

        public IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            var reference = ((CbxConnectRequest)request).DtmSystemTag;
            lock (_connections)
                _connections.Add(reference);
            return Completed<ConnectResponse>(new CbxConnectResponse(reference), callback, asyncState);
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult) => ((Task<ConnectResponse>)asyncResult).Result;

        public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            var responses = new FdtList<TransactionResponse>(request.Select(r => Transact(r, communicationReference)));
            return Completed(responses, callback, asyncState);
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult) => ((Task<FdtList<TransactionResponse>>)asyncResult).Result;

        public IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            lock (_connections)
                _connections.Remove(request.CommunicationReference);
            return Completed<DisconnectResponse>(new CbxDisconnectResponse(request.CommunicationReference), callback, asyncState);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult) => ((Task<DisconnectResponse>)asyncResult).Result;

        private TransactionResponse Transact(TransactionRequest request, Guid communicationReference)
        {
            bool connected;
            lock (_connections)
                connected = _connections.Contains(communicationReference);

            switch (request)
            {
                case CbxTransactionRequest text:
                    {
                        var answer = connected ? _answer(SoapHexBinary.Parse(text.Data).Value) : null;
                        return new CbxTransactionResponse(communicationReference)
                        {
                            Id = request.Id,
                            Data = answer == null ? null : new SoapHexBinary(answer).ToString(),
                            ErrorInformation = Error(connected, answer)
                        };
                    }
                case CbxModbusTransactionRequest binary:
                    {
                        var answer = connected ? _answer(binary.Data) : null;
                        return new CbxModbusTransactionResponse(communicationReference)
                        {
                            Id = request.Id,
                            Data = answer,
                            ErrorInformation = Error(connected, answer)
                        };
                    }
                default:
                    return new CbxTransactionResponse(communicationReference)
                    {
                        Id = request.Id,
                        ErrorInformation = new CommunicationError { ErrorDescriptor = "Unsupported request " + request.GetType().Name }
                    };
            }
        }

        private static CommunicationError Error(bool connected, byte[] answer)
        {
            if (!connected)
                return new CommunicationError { ErrorDescriptor = "Not connected" };
            return answer == null ? new CommunicationError { ErrorDescriptor = "No answer (wrong unit address or CRC)" } : null;
        }

        /// <summary>The device's RTU answer, or null when the frame is not for it or its CRC is wrong.</summary>
        private byte[] AnswerRtu(byte[] frame)
        {
            // Address 0, the Modbus broadcast, is dropped here unless it is the unit address; a
            // Modbus device runs a broadcast write and sends no answer.
            if (frame.Length < 4 || frame[0] != _device.UnitAddress)
                return null;
            var body = frame.Take(frame.Length - 2).ToArray();
            if (!Crc(body).SequenceEqual(frame.Skip(frame.Length - 2)))
                return null;

            var answer = new List<byte> { _device.UnitAddress };
            answer.AddRange(_device.Process(body.Skip(1).ToArray()));
            answer.AddRange(Crc(answer));
            return answer.ToArray();
        }

        /// <summary>Modbus RTU CRC-16, low byte first.</summary>
        public static byte[] Crc(IEnumerable<byte> data)
        {
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return new[] { (byte)crc, (byte)(crc >> 8) };
        }

        private static IAsyncResult Completed<T>(T result, AsyncCallback callback, object asyncState)
        {
            var source = new TaskCompletionSource<T>(asyncState);
            source.SetResult(result);
            callback?.Invoke(source.Task);
            return source.Task;
        }
    }
}
