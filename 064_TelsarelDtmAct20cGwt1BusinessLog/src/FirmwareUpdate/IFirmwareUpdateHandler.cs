using System.Threading.Tasks;
using Cynorix.Communication;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.FirmwareUpdate
{
    /// <summary>
    /// Handler interface to execute the firmware update.
    /// </summary>
    public interface IFirmwareUpdateHandler
    {
        /// <summary>
        /// Sends the given request to the firmware update handler.
        /// </summary>
        /// <param name="communication">The original communication.</param>
        /// <param name="connection">Current connection to the device.</param>
        /// <param name="request">The request data to send from the firmware update handler.</param>
        /// <returns>The response.</returns>
        /// <exception cref="Fdt.FdtInvalidOperationException">The request could not be finished.</exception>
        /// <exception cref="Fdt.FdtOperationCanceledException">The request was canceled.</exception>
        /// <exception cref="Fdt.FdtInvalidArgumentException">Argument is invalid.</exception>
        Task<string> SendRequestAsync(IParentCommunicationAsync communication, ConnectResponse connection, TransactionRequest request);
    }
}
