/*
 * Adapts the parent communication channel and its communication and scanning objects, which use
 * Begin/Cancel/End method pairs, to task-returning interfaces. Each wrapper keeps only a getter
 * and asks it for the underlying object through LazyWrapper on every use, so nothing is fetched
 * when a wrapper is built. Operations pass the underlying Begin, Cancel and End methods, with
 * their arguments, to ApmToTask.FromApm. Properties and plain methods forward directly.
 * ParentCommunicationChannelAsync builds the communication and scanning wrappers once, and each of
 * them gets a getter that goes back through the channel getter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class ParentCommunicationAsync : LazyWrapper<IParentCommunication>, IParentCommunicationAsync, ICommunicationAsync
    {
        public ParentCommunicationAsync(Func<IParentCommunication> parentCommunicationGetter) : base(parentCommunicationGetter)
        {
        }

        public Task<ConnectResponse> ConnectAsync(ConnectRequest request, AbortCallback abortCallback, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            // WrappedObject calls the getter every time it is read, so the object is read once
            // into a local. This binds Begin, Cancel and End to one instance, even if the getter
            // would later return a different one.
            var wrappedObject = WrappedObject;
            return ApmToTask.FromApm<ConnectRequest, AbortCallback, ConnectResponse>(wrappedObject.BeginConnect, wrappedObject.CancelConnect, wrappedObject.EndConnect, request, abortCallback, progress, cancellationToken);
        }

        public Task<FdtList<TransactionResponse>> CommunicationRequestAsync(FdtList<TransactionRequest> request, Guid communicationReference, IProgress<ProgressInfo<FdtList<TransactionResponse>>> progress, CancellationToken cancellationToken)
        {
            var wrappedObject = WrappedObject;
            // The last two type arguments are the progress data type and the result type, matching
            // the progress parameter and the return type of EndCommunicationRequest.
            return ApmToTask.FromApm<FdtList<TransactionRequest>, Guid, FdtList<TransactionResponse>, FdtList<TransactionResponse>>(wrappedObject.BeginCommunicationRequest, wrappedObject.CancelCommunicationRequest, wrappedObject.EndCommunicationRequest, request, communicationReference, progress, cancellationToken);
        }

        public Task<DisconnectResponse> DisconnectAsync(DisconnectRequest request, IProgress<ProgressInfo> progress)
        {
            var wrappedObject = WrappedObject;
            // Only Begin and End are passed and there is no CancellationToken, so the disconnect
            // task cannot be cancelled from this side.
            return ApmToTask.FromApm<DisconnectRequest, DisconnectResponse>(wrappedObject.BeginDisconnect, wrappedObject.EndDisconnect, request, progress);
        }

        public void SetDeviceTypeCheckResult(DeviceTypeCheckResult checkResult)
        {
            // Not an asynchronous operation: each call reaches whichever communication object the
            // getter returns at that moment.
            WrappedObject.SetDeviceTypeCheckResult(checkResult);
        }
    }

    internal class ParentCommunicationChannelAsync : LazyWrapper<IParentCommunicationChannel>, IParentCommunicationChannelAsync
    {
        public ParentCommunicationChannelAsync(Func<IParentCommunicationChannel> parentCommunicationChannelGetter) : base(parentCommunicationChannelGetter)
        {
            // Each lambda reads WrappedObject when it runs, so on every use these wrappers resolve
            // the channel first and then its member, instead of keeping the objects that existed
            // at construction.
            Communication = new ParentCommunicationAsync(() => WrappedObject.Communication);
            Scanning = new ScanningAsync(() => WrappedObject.Scanning);
        }

        public IParentCommunicationAsync Communication { get; }

        public IScanningAsync Scanning { get; }

        public System.Collections.Generic.IEnumerable<Fdt.BusCategory> SupportedProtocols => WrappedObject.SupportedProtocols;

        public bool UseSequentialCommunication
        {
            get { return WrappedObject.UseSequentialCommunication; }
            set { WrappedObject.UseSequentialCommunication = value; }
        }
    }

    internal class ScanningAsync : LazyWrapper<IScanning>, IScanningAsync
    {
        public ScanningAsync(Func<IScanning> scanningGetter) : base(scanningGetter)
        {
        }

        public Task<FdtList<DeviceScanInfo>> ScanRequestAsync(ScanRequest request, IProgress<ProgressInfo<FdtList<DeviceScanInfo>>> progress, CancellationToken cancellationToken)
        {
            var wrappedObject = WrappedObject;
            // Follows the same pattern as communication requests: one read of the scanning object,
            // cancellation bound to CancelScanRequest on that instance, and progress typed with
            // the result list.
            return ApmToTask.FromApm<ScanRequest, FdtList<DeviceScanInfo>, FdtList<DeviceScanInfo>>(wrappedObject.BeginScanRequest, wrappedObject.CancelScanRequest, wrappedObject.EndScanRequest, request, progress, cancellationToken);
        }
    }
}
