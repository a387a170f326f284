using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// This interface describes the calls of the communication with identified device.
    /// It is used methods for sending messages to the device, whereby the type of the communication protocol is irrelevant.
    /// The caller specifies the communication service he wants to use,
    /// the request and protocol handle the communication.
    /// </summary>
    /// <typeparam name="TRequest">The type of the request items.</typeparam>
    /// <typeparam name="TResponse">The type of the response items.</typeparam>
    /// <remarks>
    /// Before sending a command <see cref="CommunicationRequestAsync"/>
    /// the device must be detected successfully.
    /// </remarks>
    public interface IDeviceConnection<in TRequest, TResponse> : IDeviceConnection
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
        /// <summary>
        /// Sends communication telegrams (TransactionRequest of FDT) to the device and returns the acknowledged responses of the device (TransactionResponse of FDT)
        /// if the device supports the according request.
        /// </summary>
        /// <param name="request">The communication request items.</param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>Collection of communication response items.</returns>
        Task<IEnumerable<TResponse>> CommunicationRequestAsync(
            IEnumerable<TRequest> request,
            CancellationToken cancellationToken);
    }
}
