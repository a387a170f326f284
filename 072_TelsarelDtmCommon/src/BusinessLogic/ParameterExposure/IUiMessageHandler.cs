using System.Threading;
using System.Threading.Tasks;
using Cynorix.Dtm;


namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// This interface is used to process the <see cref="DtmRequestMessage"/>s arriving from the engineering tool.
    /// </summary>
    public interface IUiMessageHandler
    {
        /// <summary>
        /// Core of CommunicationHub: Invokes execution of FdtFunctions and parses response.
        /// </summary>
        /// <param name="requestMessage">CommunicationHubRequestMessage containing all information necessary to execute FdtFunction</param>
        /// <param name="cancellationToken">Token containing the cancellation state.</param>
        /// <returns>Result of the execution</returns>
        Task<DtmResponseMessage> ProcessMessageAsync(DtmRequestMessage requestMessage, CancellationToken cancellationToken);

        /// <summary>
        /// Free resources of UIMessageHandler.
        /// </summary>
        void Unregister();
    }
}
