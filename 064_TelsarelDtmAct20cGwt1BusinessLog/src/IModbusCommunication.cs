using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    /// <summary>
    /// The gateway's Modbus connection to its device, as the communication controller hands it to
    /// the internal and child communication.
    /// </summary>
    internal interface IModbusCommunication
    {
        Task<Guid> ConnectAsync(AbortCallback abortCallback, CancellationToken cancellationToken);

        Task<IEnumerable<ModbusTransactionResponse>> CommunicationRequestAsync(IEnumerable<ModbusTransactionRequest> request, CancellationToken cancellationToken);

        Task DisconnectAsync(Guid communicationReference);
    }
}
