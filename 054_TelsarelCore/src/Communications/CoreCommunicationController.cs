using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Communications
{
    /// <summary>
    /// This core communication controller class can be used as a implementation pool for implementing communication controller
    /// for different device dtm's.
    /// </summary>
    public abstract partial class CoreCommunicationController : ICoreDeviceCommunication
    {
        #region Fields

        /// <summary>
        ///     The coreLogger is used to log events and messages to file target for easier error tracking and bug fixing
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreCommunicationController>.GetLogger();

        /// <summary>
        /// Signals that communication with the device is established.
        /// </summary>
        private readonly ManualResetEvent _connectSignal = new ManualResetEvent(false);

        /// <summary>
        /// Signals the begin of the start communication.
        /// </summary>
        private readonly ManualResetEvent _startingSignal = new ManualResetEvent(true);

        /// <summary>
        /// Signals the begin of the stop communication.
        /// </summary>
        private readonly ManualResetEvent _stoppingSignal = new ManualResetEvent(true);

        /// <summary>
        /// True from the start of StartCommunication until it finishes.
        /// </summary>
        private bool _connecting;

        /// <summary>
        /// Maps each online state to a handler run by the StartCommunication loop; a state with no
        /// entry is only logged, and every handler here only logs.
        /// </summary>
        private readonly Dictionary<OnlineState, Action<CoreCommunicationController, ConnectMode>> _onlineStateHandler = new Dictionary<OnlineState, Action<CoreCommunicationController, ConnectMode>>
        {
            {OnlineState.NotConnectedStandby, (d, c) =>
                {
                    Logger.Info($"NotConnectedStandby: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName = {d.DtmRuntimeInformation.DtmIdentity.Name}");
                }
            },
            {OnlineState.ConnectedOnline, (d, c) =>
                {
                    Logger.Info($"ConnectedOnline: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName = {d.DtmRuntimeInformation.DtmIdentity.Name}");
                }
            },
            {OnlineState.Disconnecting, (d, c) =>
                {
                    Logger.Info($"Disconnecting: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName = {d.DtmRuntimeInformation.DtmIdentity.Name}");
                }
            },
            {OnlineState.NotConnectedDisturbed, (d, c) =>
                {
                    Logger.Info($"NotConnectedDisturbed: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName = {d.DtmRuntimeInformation.DtmIdentity.Name}");
                }
            }
        };
        /// <summary>
        /// Written only through the SupportedTransfers setter, which enforces the user-level rule.
        /// </summary>
        private SupportedTransfer _supportedTransfer;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// CoreDeviceModel stays null until Initialize runs, so members that reach the model fail
        /// before then.
        /// </summary>
        protected CoreCommunicationController()
        {
		}

        #endregion Constructors

        #region ICoreDeviceCommunication Members

        /// <summary>
        /// This method must be called before any other methods to initialize the communication controller.
        /// Initialize used for DtmCore only.
        /// </summary>
        /// <param name="coreDeviceModel"></param>
        public void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            // Must happen before any other member that reads CoreDeviceModel is used.
            CoreDeviceModel = coreDeviceModel;
        }

        /// <summary>
        /// Provides the communication reference of a sub-device.
        /// </summary>
        public Guid CommunicationReference => Guid.Empty;

        /// <summary>
        /// Provides the data format of the device.
        /// </summary>
        public DataFormat DeviceDataFormat => default(DataFormat);

        /// <summary>
        /// The request timeout.
        /// </summary>
        public ushort CommunicationRequestTimeOut { get; set; }

        /// <summary>
        /// The retry count for request.
        /// </summary>
        public ushort CommunicationRetryCount { get; set; }

        /// <summary>
        /// The connect request of the device.
        /// Not used by communication controller.
        /// </summary>
        public ConnectRequest ConnectRequest => null;

        /// <summary>
        /// The disconnect request of the device.
        /// Not used by communication controller.
        /// </summary>
        public DisconnectRequest DisconnectRequest => null;

        /// <summary>
        /// Provides the supported transfers to the device.
        /// </summary>
        public SupportedTransfer SupportedTransfers
        {
            get => _supportedTransfer;
            // Only an expert user may set a wider transfer; for any other user level the stored
            // value is always forced to Readout, whatever is passed.
            protected set
            {
                if (CoreDeviceModel.DtmComponent.RuntimeInformation.UserInfo.Level != Fdt.UserInfo.UserLevel.Expert)
                {
                    _supportedTransfer = SupportedTransfer.Readout;
                }
                else
                {
                    _supportedTransfer = value;
                }
            }
        }

        #endregion ICoreDeviceCommunication Members

        #region IOnlineOperation Members

        /// <summary>
        /// Used by the communication FDT framework.
        /// All communication of the DTM to the device must be stopped immediately.
        /// </summary>
        /// <param name="message"></param>
        public void ConnectionDisturbed(AbortMessage message)
        {
            // Logs one line per abort detail; an empty Details list logs nothing.
            message.Details.ForEach(m => Logger.Info($"Connection disturbed (Cause = '{m.Cause}', DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}', DtmState = '{DtmRuntimeInformation.DtmState}',DtmName = {DtmRuntimeInformation.DtmIdentity.Name})"));

            // check if gateway sub device communications are present
            if (CoreDeviceModel.ChildCommunicationChannel?.Communication is CoreGatewayChildCommunication communication)
            {
                // inform each active gateway sub device communication
                foreach (var openChildConnection in communication.OpenChildConnections)
                {
                    // with a communication abort
                    openChildConnection.Value.Item2.AbortCallback(GetAbortMessage(openChildConnection.Key));
                }

                // remove all active gateway sub device communications
                communication.OpenChildConnections.Clear();
            }
        }

        /// <summary>
        /// Is called by the FDT framework when the DTM is activated.
        /// </summary>
        /// <param name="onlineConnectMode"></param>
        public void StartCommunication(ConnectMode onlineConnectMode)
        {
            // Without a parent channel no signals are reset or set, so waiters on the connect
            // signal keep their previous state.
            if (ParentCommunication == null)
            {
                Logger.Info("Parent communication channel no longer available.");
                return;
            }

            Logger.Info($"START COMMUNICATION (System Tag: {DtmRuntimeInformation.DtmSystemTag}),DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");

            // Both signals are reset before work starts, so BeginStopCommunication and scanners
            // block until this run completes.
            _connecting = true;
            _startingSignal.Reset();

            _connectSignal.Reset();

            // Update retry/timeout
            CommunicationRequestTimeOut = Convert.ToUInt16(CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == "DtmCommunicationTimeOut").Value.Value);
            // First throws if a key is missing, and Convert.ToUInt16 throws on values outside 0 to
            // 65535.
            CommunicationRetryCount = Convert.ToUInt16(CoreDeviceModel.CoreData.CoreDataProperties.First(p => p.Key == "DtmCommunicationRetryCount").Value.Value);

            var dtmOnlineState = DtmRuntimeInformation.DtmOnlineState;

            // A disturbed state is treated as standby so a restart after a disturbance runs the
            // standby handler.
            if (dtmOnlineState == OnlineState.NotConnectedDisturbed)
            {
                dtmOnlineState = OnlineState.NotConnectedStandby;
            }

            // as long as the communication DTM is alive we are able to handle communication requests
            while (ParentCommunication != null)
            {
                // A failing handler is logged and does not end the loop; only an unchanged state
                // or a lost parent channel does.
                try
                {
                    Logger.Info($"Handling {dtmOnlineState},DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");

                    // do we need to handle the state?
                    if (_onlineStateHandler.ContainsKey(dtmOnlineState))
                    {
                        // invoke the handler for the state
                        _onlineStateHandler[dtmOnlineState].Invoke(this, onlineConnectMode);
                    }
                    else
                    {
                        Logger.Info($"No handler for state {dtmOnlineState},DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }

                // check if a state has changed
                if (dtmOnlineState == DtmRuntimeInformation.DtmOnlineState)
                {
                    // no state change --> no communication establish possible --> Exit Start communication
                    break;
                }

                // update new state
                dtmOnlineState = DtmRuntimeInformation.DtmOnlineState;
            }

            Logger.Info($"Last DtmOnlineState = {DtmRuntimeInformation.DtmOnlineState},DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");

            Logger.Info($"END COMMUNICATION (System Tag: {DtmRuntimeInformation.DtmSystemTag}),DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");

            // Releases a stop that is waiting for start communication to finish.
            _startingSignal.Set();

            // Blocks until no stop is running; the stopping signal starts set, so with no stop
            // ever begun this does not wait.
            _stoppingSignal.WaitOne();

            Logger.Info($"Final DtmOnlineState = {DtmRuntimeInformation.DtmOnlineState}");
            // Set online after the loop whatever the final online state was.
            CoreDeviceModel.IsOnline = true;
            CoreDeviceModel.RefreshFunctions();
            CoreDeviceModel.SendUiTopic(UiTopics.ConnectionOnlineTopic);

            // Set last, so scanners waiting on it see IsOnline already set and functions already
            // refreshed.
            _connectSignal.Set();

            _connecting = false;
        }

        /// <summary>
        /// Is called by the FDT framework when the DTM is deactivated/closed.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        /// <returns>A reference to the asynchronous execution.</returns>
        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                // Reset first so a concurrent StartCommunication waits at its stopping-signal wait
                // until this stop is done.
                _stoppingSignal.Reset();

                Logger.Info($"Disconnecting (DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}'),DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");

                try
                {
                    // In case BeginStartCommunication callback is still running
                    Logger.Info("Waiting for start communication to complete (if running).");
                    // Waits for a running start to reach its end; if no start is running, the signal
                    // is already set and this does not wait.
                    _startingSignal.WaitOne();

                    Logger.Info("Continuing disconnection.");

                    Logger.Info(DtmRuntimeInformation.DtmOnlineState.ToString());
                    // Disconnect is only called from ConnectedOnline; Wait blocks this background
                    // thread until it completes.
                    if (DtmRuntimeInformation.DtmOnlineState == OnlineState.ConnectedOnline)
                    {
                        Disconnect().Wait();
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged so the offline state and the final signal below are
                    // always applied.
                    Logger.Error(ex);
                }

                Logger.Info($"Disconnected (DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}'),DtmName = {DtmRuntimeInformation.DtmIdentity.Name}");
                CoreDeviceModel.IsOnline = false;
                CoreDeviceModel.SendUiTopic(UiTopics.ConnectionOfflineTopic);
                CoreDeviceModel.RefreshFunctions();
                // Set last so a waiting start resumes only after offline state is published.
                _stoppingSignal.Set();
            },
            callback, asyncState, DtmOperationExecutionType.ThreadingWithSingletonOperationSharing, DtmOperationThreadType.BackgroundThread, "BeginStopCommunication");
        }

        /// <summary>
        /// Indicates to wait until the background operation is completed.
        /// </summary>
        /// <param name="asyncResult">A reference to the asynchronous execution.</param>
        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            try
            {
                // Exceptions from the stop operation are logged and swallowed, so callers never
                // see a failed stop.
                DtmOperation.End(asyncResult);
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// Occurs when the device status has been changed.Not used by the communication controller.
        /// </summary>
        public event DeviceStatusChangedEventHandler DeviceStatusChanged;

        #endregion IOnlineOperation Members

        #region Core CoreCommunicationController Members

        /// <summary>
        /// Waits for an connection signal of the communication controller is started communicating with tge device.
        /// </summary>
        /// <param name="timeout">Optional timeout value in milliseconds</param>
        /// <returns>true when start signal has been signaled, otherwise false</returns>
        public bool WaitForConnectSignal(int? timeout = null)
        {
            if (timeout != null)
            {
                // Timeout is in milliseconds; returns false if the connect signal is not set in
                // time.
                return _connectSignal.WaitOne((int)timeout);
            }

            // With no timeout this waits without limit until StartCommunication sets the signal.
            return _connectSignal.WaitOne();
        }

        #endregion Core CoreCommunicationController Members

        #region Protected Members

        /// <summary>
        /// This method is called each time a controller handles a IEnumerable of TransactionRequest.
        /// Each communication protocol/device has a own way to send the TransactionRequestDescriptor.
        /// It can be called as synchronized or asynchronized call (user dependent).
        /// </summary>
        /// <param name="transactionRequest">IEnumerable of TransactionRequest</param>
        /// <param name="sequentialRequests">True if the <see cref="T:Fdt.Communication.TransactionRequest" /> should be executed sequentially (which is default) or false if they can be dispatched (if supported by device) in any order by <see cref="T:Fdt.Communication.TransactionRequestDispatcher" /></param>
        /// <param name="maxRetryCount">Number how often a Request should be retried after timeout, redundant group errors, parity errors</param>
        /// <returns>Response of the protocol e.g. IEnumerable of RequestResponse object.</returns>
        /// <exception cref="T:Fdt.Exceptions.FdtPathFaultException" />
        /// <exception cref="T:Fdt.Exceptions.FdtAccessDeniedException" />
        public abstract FdtList<TransactionResponse> HandleCommunicationRequests(FdtList<TransactionRequest> transactionRequest, bool sequentialRequests = true, byte maxRetryCount = 1);

        #endregion Protected Members

        #region Protected Properties

        /// <summary>
        ///     The dtm operation controller.  It provides support for asynchronous execution of commands.
        /// </summary>
        protected IDtmOperationController DtmOperationController
        {
            get { return CoreDeviceModel.DtmComponent.DtmOperation; }
        }

        /// <summary>
        ///     Provides access to the parent communication.
        /// </summary>
        protected IParentCommunication ParentCommunication
        {
            // Null when there is no parent channel; StartCommunication's loop ends as soon as this
            // becomes null.
            get { return CoreDeviceModel.DtmComponent.ParentCommunicationChannel?.Communication; }
        }

        /// <summary>
        ///     Provides access to the dtm model
        /// </summary>
        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        /// <summary>
        ///     Provides access to the runtime information.
        /// </summary>
        protected IDtmRuntimeInformation DtmRuntimeInformation
        {
            get { return CoreDeviceModel.DtmComponent.RuntimeInformation; }
        }

        #endregion Protected Properties
    }
}
