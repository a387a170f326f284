/*
 * Gives the manager tests a DTM with just enough behaviour. Configuration and UI messages complete
 * through CompleteOnWorker, which runs a step, completes a SampleAsyncResult and then calls the
 * callback, all on a new thread. Run and DisableCommunication raise their events synchronously.
 * Init writes one trace message through the frame. The remaining facets return null and most of
 * the remaining operations throw NotSupportedException. SampleDtmInformation, SampleRequest and
 * NotADtm are helper types the tests load or pass.
 */
using System;
using System.Threading;
using Cynorix.Communication;
using Cynorix.Dtm;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace Cynorix.ClrExtension.Tests
{
    /// <summary>
    /// A DTM as a DTM assembly holds it: asynchronous operations report progress and complete from a
    /// thread of their own; Run raises OnlineStateChanged on the calling thread; Init traces through the frame;
    /// UI messages are answered with no responses.
    /// </summary>
    public class SampleDtm : IDtm, IDtmUiMessaging
    {
        /// <summary>
        /// Reports FDT version 2.0, matching what HostFrame reports.
        /// </summary>
        public Version FdtVersion => new Version(2, 0);

        /// <summary>
        /// A new Guid per instance, passed as the tag with each event this DTM raises.
        /// </summary>
        public Guid DtmSystemTag { get; } = Guid.NewGuid();

        public string DtmSystemGuiLabel { get; set; } = "Sample";

        public IDtmInformation DtmInformation { get; } = new SampleDtmInformation();

        public event OnlineStateChangedEventHandler OnlineStateChanged;

        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

        /// <summary>
        /// The step reports 50% "configuring" with the caller's state; a null progress callback is
        /// skipped.
        /// </summary>
        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return CompleteOnWorker(asyncState, callback, () => progress?.Invoke(new ProgressInfo { Message = "configuring", PercentComplete = 50 }, asyncState));
        }

        public void EndConfiguration(IAsyncResult asyncResult)
        {
            // Blocks until Complete has set the handle; it does not wait for the callback, which
            // runs after Complete.
            asyncResult.AsyncWaitHandle.WaitOne();
        }

        public void Run()
        {
            // Runs the handlers on the calling thread before Run returns; with no subscribers
            // nothing happens.
            OnlineStateChanged?.Invoke(DtmSystemTag, OnlineState.Connected, null);
        }

        public void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, UserInfo userInfo, IFrame frame)
        {
            // Uses frame.Trace, so a null frame or a frame whose Trace is null makes Init throw
            // NullReferenceException; with HostFrame it records "initialised".
            frame.Trace.TraceEvent(TraceEventType.Information, "Sample", "initialised");
        }

        public void DisableCommunication()
        {
            CommunicationInProgressChanged?.Invoke(DtmSystemTag, false);
        }

        /// <summary>
        /// The DTM is its own UI messaging facet, so the manager sees this same object through both
        /// interfaces.
        /// </summary>
        public IDtmUiMessaging DtmUiMessaging => this;

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requests, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback asyncCallback, object asyncState = null)
        {
            // No work step; the call completes on the worker at once.
            return CompleteOnWorker(asyncState, asyncCallback, () => { });
        }

        /// <summary>
        /// Returns an empty list without waiting on the async result.
        /// </summary>
        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult) => new FdtList<DtmResponseMessage>();

        /// <summary>Runs the operation's step, then completes the call, on a worker thread of its own.</summary>
        private static IAsyncResult CompleteOnWorker(object asyncState, AsyncCallback callback, Action step)
        {
            // The result is returned before the worker runs, so callers get it while the call may
            // still be pending.
            var result = new SampleAsyncResult(asyncState);
            new Thread(() =>
            {
                // Order matters: the step runs, then the result is completed, then the callback
                // runs; if the step throws, neither completion nor callback happens.
                step();
                result.Complete();
                callback?.Invoke(result);
            }) { Name = "Sample DTM worker" }.Start();
            return result;
        }

        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            throw new NotSupportedException();
        }

        public void EndRelease(IAsyncResult asyncResult)
        {
        }

        // The facets and operations below are not offered by this DTM: null facets, unsupported calls.
        public event ActiveTypeChangedEventHandler ActiveTypeChanged;
        public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;
        public TypeInfo ActiveType => null;
        /// <summary>
        /// A plain stored property; setting a level has no effect on behaviour.
        /// </summary>
        public TraceEventType TraceLevel { get; set; }
        public event DtmUiEventOccuredEventHandler DtmSpecificEventOccured;
        public event TransactionClosedEventHandler TransactionClosed;
        public event TransactionCommittedEventHandler TransactionCommitted;
        public event TransactionStartedEventHandler TransactionStarted;
        public DtmMessageTypes UiMessageTypes => null;
        public void CancelSendMessages(IAsyncResult asyncResult) => throw new NotSupportedException();
        public IHardwareInformation HardwareInformation => null;
        public IOnlineOperation OnlineOperations => null;
        public Cynorix.Dtm.Channels.IChannels Channels => null;
        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData => null;
        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData => null;
        public Cynorix.Dtm.Functions.IFunction Functions => null;
        public Cynorix.Dtm.Functions.ICommandFunction CommandFunction => null;
        public Cynorix.Dtm.Network.INetworkData NetworkData => null;
        public Cynorix.Dtm.IO.IProcessData ProcessData => null;
        public Cynorix.Dtm.ProcessImage.IProcessImage ProcessImage => null;
        public IChildDtmEvents ChildDtmEvents => null;
        public IComparison Comparison => null;
        public IReporting Reporting => null;
        public INetworkInfoValidation NetworkInfoValidation => null;
        public Cynorix.Dtm.Network.IPorts Ports => null;
        public IDtmMessaging DtmMessaging => null;
        public Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration InstanceCustomConfiguration => null;
        public Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration DeviceCustomConfiguration => null;
        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId) => null;
        public void InitData(Guid typeId, IDataset dataset) => throw new NotSupportedException();
        public void LoadData(IDataset dataset, bool isCloned, FdtList<ChangedTopologyNodes> newChildTopology) => throw new NotSupportedException();
        public void LoadData(Guid newTypeId, IDataset dataset) => throw new NotSupportedException();
        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode) => throw new NotSupportedException();
        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public void EndStopCommunication(IAsyncResult asyncResult) => throw new NotSupportedException();
    }

    /// <summary>
    /// Every member throws; the tests check only that the loaded DTM's information object is not of
    /// this type.
    /// </summary>
    public class SampleDtmInformation : IDtmInformation
    {
        public IAsyncResult BeginGetSupportedTypes(ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult asyncResult) => throw new NotSupportedException();
        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory) => throw new NotSupportedException();
        public DtmInfo GetDtmInfo() => throw new NotSupportedException();
        public System.Drawing.Bitmap GetFdtBitmap(string id) => throw new NotSupportedException();
        public System.Drawing.Icon GetFdtIcon(string id) => throw new NotSupportedException();
    }

    /// <summary>
    /// A request with no members of its own, sent as the single UI message in LoggingTests.
    /// </summary>
    public class SampleRequest : DtmRequestMessage
    {
    }

    /// <summary>A class in the DTM assembly that is no DTM.</summary>
    public class NotADtm
    {
    }

    /// <summary>
    /// Completed only through Complete, always from the worker thread.
    /// </summary>
    internal class SampleAsyncResult : IAsyncResult
    {
        /// <summary>
        /// A manual reset event stays signalled once set, so any number of End calls pass after
        /// completion.
        /// </summary>
        private readonly ManualResetEvent _done = new ManualResetEvent(false);

        public SampleAsyncResult(object asyncState)
        {
            AsyncState = asyncState;
        }

        public object AsyncState { get; }

        public WaitHandle AsyncWaitHandle => _done;

        /// <summary>
        /// False because completion always happens on the worker, never inside the Begin call.
        /// </summary>
        public bool CompletedSynchronously => false;

        public bool IsCompleted { get; private set; }

        public void Complete()
        {
            // IsCompleted is set before the handle, so a waiter released by the handle already
            // sees true.
            IsCompleted = true;
            _done.Set();
        }
    }
}
