// Device stand-in: a UR system-bus module station. It keeps the module's parameter values by
// parameter id and its IO-Link (acyclic) data by port, index and subindex, and answers the system-bus
// connect, cyclic module data read/write and acyclic read/write requests on its channel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Communication;

namespace FieldDevices
{
    public class SystemBusStation : IChildCommunication
    {
        private readonly HashSet<Guid> _connections = new HashSet<Guid>();

        /// <summary>The module parameters by parameter id.</summary>
        public Dictionary<string, string> ModuleData { get; } = new Dictionary<string, string>();

        /// <summary>Acyclic data by (port, index, subindex).</summary>
        public Dictionary<(byte, ushort, byte), byte[]> AcyclicData { get; } = new Dictionary<(byte, ushort, byte), byte[]>();

        /// <summary>
        /// The devices behind the IO-Link ports: given a written call (port, index, subindex, data) they give what a
        /// read of that call returns afterwards. Without them a read returns what was written.
        /// </summary>
        public Func<byte, ushort, byte, byte[], byte[]> AcyclicDevices { get; set; }

        /// <summary>The slot of the module that answers.</summary>
        public byte Slot { get; set; }

        public IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            var connect = (SytemBusConnectRequest)request;
            ConnectResponse response = null;
            // A connect for any other slot completes with a null response rather than with an
            // error.
            if (connect.Address.Address == Slot)
            {
                lock (_connections)
                    _connections.Add(connect.DtmSystemTag);
                response = new SystemBusConnectResponse(connect.DtmSystemTag);
            }
            return Completed(response, callback, asyncState);
        }

        /// <summary>
        /// Empty in this stub: each Begin method completes its work and invokes its callback before
        /// returning, so nothing is left to cancel.
        /// </summary>
        public void CancelConnect(IAsyncResult asyncResult)
        {
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult) => ((Task<ConnectResponse>)asyncResult).Result;

        public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> request, Guid communicationReference,
            ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            bool connected;
            lock (_connections)
                connected = _connections.Contains(communicationReference);
            var responses = new FdtList<TransactionResponse>(request.Select(r => Transact(r, connected)));
            foreach (var response in responses)
                response.CommunicationReference = communicationReference;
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
            return Completed<DisconnectResponse>(new SystemBusDisconnectResponse(request.CommunicationReference), callback, asyncState);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult) => ((Task<DisconnectResponse>)asyncResult).Result;

        private TransactionResponse Transact(TransactionRequest request, bool connected)
        {
            TransactionResponse response;
            lock (ModuleData)
            {
                switch (request)
                {
                    case SystemBusCyclicModuleDataReadRequest read:
                        var groups = read.RequestParameterIdGroupValue.ToList();
                        response = new SystemBusCyclicModuleDataReadResponse
                        {
                            Group = groups.FirstOrDefault()?.Key,
                            parameterIdValues = groups.SelectMany(g => g).Where(p => ModuleData.ContainsKey(p.Key))
                                .ToDictionary(p => p.Key, p => ModuleData[p.Key])
                        };
                        break;
                    case SystemBusCyclicModuleDataWriteRequest write:
                        foreach (var parameter in write.parameterIds)
                            ModuleData[parameter.Key] = parameter.Value;
                        response = new SystemBusCyclicModuleDataWriteResponse { Group = write.Group };
                        break;
                    case SystemBusIoLinkCallAcyclicWriteRequest write:
                        AcyclicData[(write.Port, write.DevIndex, write.SubIndex)] = AcyclicDevices?.Invoke(write.Port, write.DevIndex, write.SubIndex, write.Data) ?? write.Data;
                        response = new SystemBusIoLinkCallAcyclicWriteResponse { Port = write.Port, DevIndex = write.DevIndex, SubIndex = write.SubIndex };
                        break;
                    case SystemBusIoLinkCallAcyclicReadRequest read:
                        AcyclicData.TryGetValue((read.Port, read.DevIndex, read.SubIndex), out var data);
                        response = new SystemBusIoLinkCallAcyclicReadResponse { Port = read.Port, DevIndex = read.DevIndex, SubIndex = read.SubIndex, Data = data };
                        break;
                    default:
                        response = new SystemBusCyclicModuleDataWriteResponse
                        {
                            ErrorInformation = new CommunicationError { ErrorDescriptor = "Unsupported request " + request.GetType().Name }
                        };
                        break;
                }
            }
            response.Id = request.Id;
            // The request is still carried out when its communication reference is not connected;
            // only the response is then marked with the error.
            if (!connected)
                response.ErrorInformation = new CommunicationError { ErrorDescriptor = "Not connected" };
            return response;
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
