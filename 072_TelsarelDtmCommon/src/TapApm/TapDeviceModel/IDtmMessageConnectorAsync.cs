/*
 * Contract that turns a batch of request messages into response messages and declares which
 * message types it knows.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel    
{
    public interface IDtmMessageConnectorAsync
    {
        Task<IEnumerable<DtmResponseMessage>> ProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, IProgress<ProgressInfo<FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken);
        /// <summary>
        /// Known message types are given as runtime Type objects.
        /// </summary>
        IEnumerable<Type> KnownMessageTypes { get; }
    }

}
