/*
 * Contract that links user interfaces to the model: batches of request messages become response
 * messages, and each UI is registered under a function id and an invoke Guid.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel    
{
    public interface IUserInterfaceConnectorAsync
    {
        IEnumerable<Type> KnownMessageTypes { get; }
        Task<IEnumerable<DtmResponseMessage>> ProcessMessagesAsync(IEnumerable<DtmRequestMessage> requestMessages, IProgress<ProgressInfo<FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken);
        void RegisterUserInterface(int functionId, System.Guid invokeId);
        /// <summary>
        /// Unregistering needs only the invoke id, so that Guid alone identifies a registration.
        /// </summary>
        void UnregisterUserInterface(System.Guid invokeId);
    }
}
