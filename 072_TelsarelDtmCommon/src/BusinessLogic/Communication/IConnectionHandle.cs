using System;
using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// An open connection to the device (see <see cref="CommunicationExtensions"/>): requests go through it,
    /// and disposing it disconnects.
    /// </summary>
    public interface IConnectionHandle<in TRequest, TResponse> : IDeviceConnection<TRequest, TResponse>, IDisposable
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
    }
}
