using Cynorix.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Interface for an external communication service that cannot be connected and disconnected independently.
    /// This is the case for diagnostics tools, which is a part of the telegravic server.
    /// </summary>
    public interface IInternalCommunicationAsync<in TRequest, TResponse> : ISimpleInternalCommunicationAsync<TRequest, TResponse>
    where TRequest : TransactionRequest
    where TResponse : TransactionResponse
    {
        /// <summary>
        /// Gets the connection status.
        /// </summary>
        CommunicationState CommunicationState { get; }
    }
}
