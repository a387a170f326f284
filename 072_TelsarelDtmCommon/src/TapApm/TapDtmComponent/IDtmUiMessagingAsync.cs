/*
 * Contract by which a user interface sends batches of messages and learns of transaction start,
 * commit and close, and of device-specific events.
 */
using Fdt;
using Cynorix.Dtm;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IDtmUiMessagingAsync
    {
        event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;
        event TransactionClosedEventHandler TransactionClosed;
        event TransactionCommittedEventHandler TransactionCommitted;
        event TransactionStartedEventHandler TransactionStarted;

        /// <summary>
        /// Gives the UI message types as one value, not as the list of Type objects used by the
        /// connector contracts.
        /// </summary>
        DtmMessageTypes UiMessageTypes { get; }
        Task<FdtList<DtmResponseMessage>> SendMessagesAsync(FdtList<DtmRequestMessage> requests, IProgress<ProgressInfo<FdtList<DtmResponseMessage>>> progress, CancellationToken cancellationToken);
    }
}
