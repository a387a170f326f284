/*
 * Supplies a DTM type that a loader can create by class reference, and whose answers reveal which
 * application domain it runs in. The GUI label defaults to the current domain id, configuration
 * progress carries that id, and a connect abort message carries it too. BeginConfiguration and
 * BeginConnect each start a new thread that reports, sets a DoneAsyncResult's event and then calls
 * the completion callback, so the matching End method blocks until that thread has signalled. Run
 * raises OnlineStateChanged on the caller's thread. Most other members return null, do nothing or
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace AppDomainExtension.Tests
{
    /// <summary>
    /// A DTM as a DTM assembly holds it. Its label tells the app domain it runs in; configuration
    /// reports progress and completes on a thread of its own.
    /// </summary>
    public class DomainDtm : IDtm
    {
        /// <summary>
        /// Null until set, so until then the label reports the domain the object lives in.
        /// </summary>
        private string _label;

        public string DtmSystemGuiLabel
        {
            // Reads the domain id on each get, so through a cross-domain proxy it reports the
            // DTM's domain, not the caller's.
            get { return _label ?? AppDomain.CurrentDomain.Id.ToString(); }
            set { _label = value; }
        }

        public IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Returned before the worker thread has run, so callers must wait on it or on the
            // callback.
            var result = new DoneAsyncResult(asyncState);
            new Thread(() =>
            {
                // The message is the id of the domain the worker runs in, and 50 is the only
                // percentage ever reported.
                progress?.Invoke(new ProgressInfo { Message = AppDomain.CurrentDomain.Id.ToString(), PercentComplete = 50 }, asyncState);
                // Signalled before the callback, so a callback that calls EndConfiguration does
                // not wait on itself.
                result.Done.Set();
                callback?.Invoke(result);
            }).Start();
            return result;
        }

        /// <summary>
        /// Blocks until the worker has signalled. The cast throws InvalidCastException for any
        /// IAsyncResult not made by this class.
        /// </summary>
        public void EndConfiguration(IAsyncResult asyncResult) => ((DoneAsyncResult)asyncResult).Done.WaitOne();

        /// <summary>
        /// Raised synchronously on the calling thread with this DTM's tag and no error; a handler
        /// added after Run sees nothing.
        /// </summary>
        public void Run() => OnlineStateChanged?.Invoke(DtmSystemTag, OnlineState.Connected, null);

        /// <summary>
        /// Created once with the instance, so repeated reads return the same channels object.
        /// </summary>
        public IChannels Channels { get; } = new DtmChannels();

        // Not offered by this DTM.
        public Version FdtVersion => new Version(2, 0);
        /// <summary>
        /// A fresh tag for each instance, sent by Run with the online state.
        /// </summary>
        public Guid DtmSystemTag { get; } = Guid.NewGuid();
        public IDtmInformation DtmInformation => null;
        public event OnlineStateChangedEventHandler OnlineStateChanged;
        public event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;
        public event ActiveTypeChangedEventHandler ActiveTypeChanged;
        public event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;
        public TypeInfo ActiveType => null;
        public TraceEventType TraceLevel { get; set; }
        public IDtmUiMessaging DtmUiMessaging => null;
        public IHardwareInformation HardwareInformation => null;
        public IOnlineOperation OnlineOperations => null;
        public IDeviceData DeviceData => null;
        public IInstanceData InstanceData => null;
        public IFunction Functions => null;
        public ICommandFunction CommandFunction => null;
        public INetworkData NetworkData => null;
        public IProcessData ProcessData => null;
        public IProcessImage ProcessImage => null;
        public IChildDtmEvents ChildDtmEvents => null;
        public IComparison Comparison => null;
        public IReporting Reporting => null;
        public INetworkInfoValidation NetworkInfoValidation => null;
        public IPorts Ports => null;
        public IDtmMessaging DtmMessaging => null;
        public IInstanceCustomConfiguration InstanceCustomConfiguration => null;
        public IDeviceCustomConfiguration DeviceCustomConfiguration => null;
        public IDtmRoleAccess GetDtmRoleAccess(Guid roleId) => null;
        public void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, UserInfo userInfo, IFrame frame) { }
        public void InitData(Guid typeId, IDataset dataset) { }
        public void LoadData(IDataset dataset, bool isCloned, FdtList<ChangedTopologyNodes> newChildTopology) { }
        public void LoadData(Guid newTypeId, IDataset dataset) { }
        public void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode) { }
        public void DisableCommunication() { }
        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public void EndStopCommunication(IAsyncResult asyncResult) { }
        public IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public void EndRelease(IAsyncResult asyncResult) { }
    }

    /// <summary>
    /// Completion is a ManualResetEvent, which stays set once set, so IsCompleted, the wait handle
    /// and End calls all see completion however often they check.
    /// </summary>
    internal class DoneAsyncResult : IAsyncResult
    {
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public DoneAsyncResult(object asyncState) { AsyncState = asyncState; }
        public object AsyncState { get; }
        public WaitHandle AsyncWaitHandle => Done;
        public bool CompletedSynchronously => false;
        /// <summary>
        /// A zero timeout polls the event without blocking.
        /// </summary>
        public bool IsCompleted => Done.WaitOne(0);
    }

    /// <summary>One communication channel; connecting aborts at once through the abort callback.</summary>
    public class DtmChannels : IChannels, ICommunicationChannel, ICommunication
    {
        /// <summary>
        /// Lists exactly one channel, named "channel", which is this same object.
        /// </summary>
        public IEnumerable<KeyValuePair<string, ICommunicationChannel>> CommunicationChannels =>
            new[] { new KeyValuePair<string, ICommunicationChannel>("channel", this) };

        public ICommunication Communication => this;

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var result = new DoneAsyncResult(asyncState);
            new Thread(() =>
            {
                // The message carries the request's DtmSystemTag as its communication reference
                // and the current domain id. It is sent before completion is signalled and before
                // the completion callback.
                abortCallback(new TestAbortMessage { CommunicationReference = request.DtmSystemTag, Domain = AppDomain.CurrentDomain.Id });
                result.Done.Set();
                callback?.Invoke(result);
            }).Start();
            return result;
        }

        /// <summary>
        /// No response is produced; a connect here only ever ends through the abort.
        /// </summary>
        public ConnectResponse EndConnect(IAsyncResult asyncResult) => null;

        // Not offered by this channel.
        public event ChannelsChangedEventHandler ChannelsChanged;
        public CommunicationChannelInfo CommunicationChannelInfos => null;
        public IScanning Scanning => null;
        public ISubTopology SubTopology => null;
        public ISubscription Subscription => null;
        public FdtList<BusCategory> SupportedProtocols => null;
        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState) => throw new NotSupportedException();
        public void CancelCommunicationRequest(IAsyncResult asyncResult) { }
        public void CancelConnect(IAsyncResult asyncResult) { }
        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult) => null;
        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult) => null;
    }

    [DataContract]
    public class TestConnectRequest : ConnectRequest
    {
        public override Guid ProtocolId => Guid.Empty;
    }

    [DataContract]
    public class TestAbortMessage : AbortMessage
    {
        /// <summary>
        /// A data member, so the domain id travels with the message when it is serialized.
        /// </summary>
        [DataMember]
        public int Domain { get; set; }
    }
}
