/*
 * Drives a device connection for a DTM component. StartCommunication runs on a pool thread and
 * repeatedly hands the current online state to a handler table until a handler leaves the state
 * unchanged, then either schedules a reconnect or marks the device model online.
 * BeginStopCommunication waits on _startingSignal for a running start loop, disconnects if online
 * and sets _stoppingSignal, which the start path waits on before acting on the final state. Read,
 * write and status operations run through DtmOperationController and move parameter data between
 * the device, CoreDeviceModel and its instance data source. Initialize must run first, since
 * nearly every member reaches through CoreDeviceModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Exceptions;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using ICommunicationController = Cynorix.Dtm.CommonComponent.Contract.ICommunicationController;

namespace Telsarel.Core.Communications
{
    public abstract partial class CoreDeviceCommunication : ICoreDeviceCommunication, ICommunicationController, IOnlineOperation, IDisposable
    {
        #region Private Members

        /// <summary>
        /// One logger is shared by all instances because the field is static.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDeviceCommunication>.GetLogger();

        /// <summary>
        /// Starts unset and is reset at the beginning of each StartCommunication; only a start that
        /// ends in ConnectedOnline sets it, releasing callers blocked in WaitForConnectSignal.
        /// </summary>
        private readonly ManualResetEvent _connectSignal = new ManualResetEvent(false);
        /// <summary>
        /// Starts set, so a stop issued while no start is running does not block;
        /// StartCommunication resets it on entry and sets it once its state loop has ended.
        /// </summary>
        private readonly ManualResetEvent _startingSignal = new ManualResetEvent(true);
        /// <summary>
        /// Starts set, so a finishing start loop proceeds at once unless BeginStopCommunication has
        /// reset it; the stop sets it again when it is done.
        /// </summary>
        private readonly ManualResetEvent _stoppingSignal = new ManualResetEvent(true);

        /// <summary>
        /// Maps each online state to the step taken when the StartCommunication loop sees that
        /// state; a state missing from the table is only logged. Each handler receives the instance
        /// as d, because a field initializer cannot refer to this.
        /// </summary>
        private readonly Dictionary<OnlineState, Action<CoreDeviceCommunication, ConnectMode>> _onlineStateHandler =
            new Dictionary<OnlineState, Action<CoreDeviceCommunication, ConnectMode>>
            {
                {
                    OnlineState.NotConnectedStandby,
                    (d, c) =>
                    {
                        Logger.Info($"NotConnectedStandby: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName={d.DtmRuntimeInformation.DtmIdentity.Name}");
                        // Passes the caller's connect mode to Connect; the loop then reads
                        // DtmOnlineState again to choose the next handler.
                        d.Connect(c);
                    }
                },
                {
                    OnlineState.ConnectedCheckingDevice,
                    (d, c) =>
                    {
                        Logger.Info($"ConnectedCheckingDevice: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName={d.DtmRuntimeInformation.DtmIdentity.Name}");
                        try
                        {
                            // Blocks on the device type check and reports the result to the parent
                            // communication; any exception other than the one caught here reaches
                            // the catch in the StartCommunication loop, which logs it.
                            var result = d.CheckDeviceType().Result;
                            d.ParentCommunication.SetDeviceTypeCheckResult(result);
                        }
                        catch (FdtConnectionAbortedException e)
                        {
                            Logger.Error(e.Message);
                        }
                    }
                },
                {
                    OnlineState.ConnectedOnline,
                    (d, c) =>
                    {
                        Logger.Info($"ConnectedOnline: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName={d.DtmRuntimeInformation.DtmIdentity.Name}");
                    }
                },
                {
                    OnlineState.Disconnecting,
                    (d, c) =>
                    {
                        Logger.Info($"Disconnecting: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName={d.DtmRuntimeInformation.DtmIdentity.Name}");
                        // Waits at most 10 seconds for the disconnect; on timeout it only logs,
                        // and the loop goes on with whatever DtmOnlineState then shows.
                        if(!d.Disconnect().Wait(TimeSpan.FromSeconds(10)))
                            Logger.Info($"Disconnect took too long. Timeout.");
                    }
                },
                {
                    OnlineState.NotConnectedDisturbed,
                    (d, c) =>
                    {
                        Logger.Info($"NotConnectedDisturbed: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}, DtmName={d.DtmRuntimeInformation.DtmIdentity.Name}");
                    }
                },
            };

        #endregion

        #region Constructors

        /// <summary>
        /// Derived classes must call Initialize after construction, because CoreDeviceModel is
        /// unset until then.
        /// </summary>
        protected CoreDeviceCommunication()
        {
        }

        #endregion


        #region ICommunicationController Members

        public abstract ConnectRequest ConnectRequest { get; }
        public abstract DisconnectRequest DisconnectRequest { get; }
        public abstract AbortMessage GetAbortMessage(Guid communicationRef);

        /// <summary>
        /// Implementations fill parameterData.ParameterDetails; callers in this class treat a null
        /// ParameterDetails after the call as a failed transfer. frameInvoked is true when the
        /// operation was started without an asyncState.
        /// </summary>
        public abstract void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress);

        public abstract void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress);


        /// <summary>
        /// Declared async void, so the caller cannot await it or see its exceptions; all work runs
        /// inside Task.Run on a pool thread.
        /// </summary>
        async void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode)
        {
            await Task.Run(() =>
            {
                if (ParentCommunication == null)
                {
                    Logger.Info($"Parent communication channel no longer available.");
                    return;
                }

                Logger.Info($"START COMMUNICATION (System Tag: {DtmRuntimeInformation.DtmSystemTag}, DtmName={DtmRuntimeInformation.DtmIdentity.Name}");

                // While this stays true, ConnectionDisturbed skips its own offline marking and
                // retry, so a disturbance during a start is handled by this loop.
                _connecting = true;

                _startingSignal.Reset();
                _connectSignal.Reset();

                // Both settings are read again on every start; the keys must exist (First throws
                // otherwise) and the values must fit a ushort (0 to 65535), or Convert.ToUInt16
                // throws before the loop runs.
                CommunicationRequestTimeOut =
                    Convert.ToUInt16(CoreDeviceModel.CoreData.CoreDataProperties
                        .First(p => p.Key == @"DtmCommunicationTimeOut").Value.Value);
                CommunicationRetryCount =
                    Convert.ToUInt16(CoreDeviceModel.CoreData.CoreDataProperties
                        .First(p => p.Key == @"DtmCommunicationRetryCount").Value.Value);

                // A disturbed state is replaced by NotConnectedStandby so a reconnect begins by
                // calling Connect; the NotConnectedDisturbed handler only logs, which would leave
                // the state unchanged and end the loop at once.
                var previousDtmOnlineState = DtmRuntimeInformation.DtmOnlineState == OnlineState.NotConnectedDisturbed
                    ? OnlineState.NotConnectedStandby
                    : DtmRuntimeInformation.DtmOnlineState;

                // For example, if Connect moves the state to ConnectedCheckingDevice and the type
                // check leads to ConnectedOnline, the third pass only logs, sees no change and
                // breaks. The loop also ends if the parent channel disappears.
                while (ParentCommunication != null)
                {
                    try
                    {
                        Logger.Info($"Handling {previousDtmOnlineState}");
                        if (_onlineStateHandler.ContainsKey(previousDtmOnlineState))
                        {
                            _onlineStateHandler[previousDtmOnlineState].Invoke(this, onlineConnectMode);
                        }
                        else
                        {
                            Logger.Info($"No handler for state {previousDtmOnlineState}");
                        }
                    }
                    catch (Exception e)
                    {
                        // A failing handler is logged and the state comparison below still runs,
                        // so an exception that leaves the state unchanged ends the loop.
                        Logger.Error(e);
                    }

                    // Compares with the state that was handled in this pass, so the loop ends once
                    // a handler changes nothing.
                    if (previousDtmOnlineState == DtmRuntimeInformation.DtmOnlineState) break;
                    previousDtmOnlineState = DtmRuntimeInformation.DtmOnlineState;
                }

                Logger.Info($"Last DtmOnlineState = {DtmRuntimeInformation.DtmOnlineState}, DtmName={DtmRuntimeInformation.DtmIdentity.Name}");

                Logger.Info($"END COMMUNICATION (System Tag: {DtmRuntimeInformation.DtmSystemTag}, DtmName={DtmRuntimeInformation.DtmIdentity.Name}");

                // Releases a BeginStopCommunication that is waiting for this loop to finish.
                _startingSignal.Set();
                
                // If a stop is in progress, waits for it to complete so the switch below sees the
                // state it left; otherwise the signal is already set and this returns immediately.
                _stoppingSignal.WaitOne();

                Logger.Info($"Final DtmOnlineState = {DtmRuntimeInformation.DtmOnlineState}, DtmName={DtmRuntimeInformation.DtmIdentity.Name}");

                // Any other final state changes nothing here, and _connecting keeps its true
                // value.
                switch (DtmRuntimeInformation.DtmOnlineState)
                {
                    case OnlineState.NotConnectedDisturbed:
                        // Waits ReconnectDelay and then calls StartCommunication again in
                        // Reconnect mode.
                        RetryConnection();
                        break;
                    case OnlineState.ConnectedOnline:
                        {
                            CoreDeviceModel.IsOnline = true;
                            // The setter keeps Upload | Download only at the Maintenance user
                            // level and stores 0 at any other level.
                            SupportedTransfers = SupportedTransfer.Upload | SupportedTransfer.Download;
                            CoreDeviceModel.RefreshFunctions();
                            CoreDeviceModel.SendUiTopic(UiTopics.ConnectionOnlineTopic);
                            _connectSignal.Set();
                            _connecting = false;
                        }
                        break;        
                }
            });
        }

        /// <summary>
        /// Runs the stop asynchronously on a foreground thread through DtmOperationController;
        /// EndStopCommunication completes it.
        /// </summary>
        IAsyncResult ICommunicationController.BeginStopCommunication(
            ProgressCallback progress, 
            AsyncCallback callback,
            object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                // Reset first, so a start loop that finishes during this stop waits at
                // _stoppingSignal until the stop has completed.
                _stoppingSignal.Reset();

                Logger.Info($"Disconnecting (DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}', DtmName={DtmRuntimeInformation.DtmIdentity.Name}");
                
                try
                {
                    Logger.Info("Waiting for start communication to complete (if running).");
                    // Blocks until a running StartCommunication has signalled _startingSignal;
                    // with no start running the signal is already set.
                    _startingSignal.WaitOne();
                    Logger.Info("Continuing disconnection.");
                    // Disconnects only when fully online; in any other state the stop goes
                    // straight to marking the model offline.
                    if (DtmRuntimeInformation.DtmOnlineState == OnlineState.ConnectedOnline)
                    {
                        Disconnect().Wait();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }

                Logger.Info($"Disconnected (DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}', DtmName={DtmRuntimeInformation.DtmIdentity.Name}");

                // Runs even when the wait or the disconnect threw, so the model always ends up
                // offline and the UI is notified.
                CoreDeviceModel.IsOnline = false;
                CoreDeviceModel.SendUiTopic(UiTopics.ConnectionOfflineTopic);
                CoreDeviceModel.RefreshFunctions();
                _stoppingSignal.Set();
            },
                callback, 
                asyncState, 
                DtmOperationExecutionType.Asynchronous, 
                DtmOperationThreadType.ForegroundThread, 
                "BeginStopCommunication", 
                "BeginStopCommunication");
        }

        void ICommunicationController.EndStopCommunication(IAsyncResult asyncResult)
        {
            try
            {
                // Exceptions from the stop operation are logged here and not passed on to the
                // caller.
                DtmOperation.End(asyncResult);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        #endregion

        #region IOnlineOperation Members

        /// <summary>
        /// Without asyncState the read is frame invoked: all readable parameters are read and the
        /// writable ones are then stored. Otherwise asyncState is the ICoreParameterDataIdValue to
        /// fill; an asyncState of any other type falls back to the readable set while frameInvoked
        /// stays false.
        /// </summary>
        IAsyncResult IOnlineOperation.BeginReadDataFromDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                var frameInvoked = asyncState == null;
                var frameData = asyncState as ICoreParameterDataIdValue ??
                                CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.ReadableOnly);

                if (!CoreDeviceModel.IsOnline)
                {
                    Logger.Info("Device offline");
                    // A null ParameterDetails tells the caller that no data was read.
                    frameData.ParameterDetails = null;
                    return;
                }

                try
                {
                    ReadDataFromDevice(frameData, frameInvoked, progress);
                    if (frameInvoked && frameData.ParameterDetails != null)
                    {
                        // The writable set is collected again from CoreData after the read and
                        // stored in the instance data source; Wait blocks until that store has
                        // finished.
                        var writableData = CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.WritableOnly);

                        var task = CoreDeviceModel.InstanceDataSource.WriteData(writableData);

                        task.Wait();

                        // After storing, the dataset counts as modified in the DTM and equal to
                        // the device.
                        CoreDeviceModel.SetModifiedInDtm(ModificationInDtm.Modified);
                        CoreDeviceModel.SetModifiedInDevice(ModificationInDevice.Datasetequal);

                        CoreDeviceModel.SendUiTopic(UiTopics.DatasetLoadedFromDeviceTopic);
                    }
                    else if (frameData.ParameterDetails == null)
                    {
                        // Turns a null result into an exception so the catch below handles it like
                        // any other failure.
                        throw new Exception("Read data error");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    frameData.ParameterDetails = null;
                    // Frame-invoked failures are rethrown out of the operation body; for
                    // caller-supplied data the only failure signal is ParameterDetails set to
                    // null.
                    if (frameInvoked)
                    {
                        throw;
                    }
                }
            }, callback, asyncState, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.ForegroundThread, "ReadWriteSync", "BeginReadDataFromDevice");
        }

        void IOnlineOperation.CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        void IOnlineOperation.EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// The offline check comes before frameData is built, so an offline write changes no
        /// properties.
        /// </summary>
        IAsyncResult IOnlineOperation.BeginWriteDataToDevice(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                if (!CoreDeviceModel.IsOnline)
                {
                    Logger.Info("Device offline");
                    return;
                }

                var frameInvoked = asyncState == null;
                var frameData = asyncState as ICoreParameterDataIdValue ?? CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.WritableOnly);

                try
                {
                    if (frameInvoked)
                    {
                        // Loads the stored values from the instance data source into the matching
                        // properties by name, skipping names with no property; .Result blocks
                        // until the read is done.
                        CoreDeviceModel.InstanceDataSource.ReadData(frameData).Result.ForEach(r =>
                        {
                            var property = CoreDeviceModel.CoreData.CoreDataProperties.Values.FirstOrDefault(b => r.Key == b.Property.Name);
                            property?.SetInternalValue(r.Value);
                        });

                        // write properties without asyncState
                        frameData = CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.WritableOnly);
                        // frameData was collected again after the properties were updated, so the
                        // device receives the values just loaded from the data source.
                        WriteDataToDevice(frameData, true, progress);
                    }
                    else
                    {
                        // Caller-supplied values are copied into the matching properties first, so
                        // the model holds what is then written to the device.
                        frameData.ParameterDetails.ForEach(a =>
                            CoreDeviceModel.CoreData.CoreDataProperties.Values
                                .FirstOrDefault(b => a.Key == b.Property.Name)?.SetInternalValue(a.Value));

                        WriteDataToDevice(frameData, false, progress);
                    }

                    // A successful frame-invoked write leaves the device equal to the dataset,
                    // which still counts as modified in the DTM.
                    if (frameInvoked && frameData.ParameterDetails != null)
                    {
                        CoreDeviceModel.SetModifiedInDevice(ModificationInDevice.Datasetequal);
                        CoreDeviceModel.SetModifiedInDtm(ModificationInDtm.Modified);

                        CoreDeviceModel.SendUiTopic(UiTopics.DatasetStoredToDeviceTopic);
                    }
                    else if (frameData.ParameterDetails == null)
                    {
                        throw new Exception("Write data error");
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    frameData.ParameterDetails = null;
                    if (frameInvoked)
                    {
                        throw;
                    }
                }
            }, callback, asyncState, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.ForegroundThread, "ReadWriteSync", "BeginWriteDataToDevice");
        }

        void IOnlineOperation.CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        void IOnlineOperation.EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Runs ReadDeviceStatus asynchronously; EndReadDeviceStatus returns its typed result.
        /// </summary>
        IAsyncResult IOnlineOperation.BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                return ReadDeviceStatus();
            }, callback, asyncState, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.ForegroundThread, "BeginReadDeviceStatus", "BeginReadDeviceStatus");
        }

        public abstract DeviceStatus ReadDeviceStatus();



        DeviceStatus IOnlineOperation.EndReadDeviceStatus(IAsyncResult asyncResult)
        {
            return DtmOperation<DeviceStatus>.End(asyncResult);
        }

        #endregion

        #region IDtmOnlineOperation Members

        /// <summary>
        /// Nonzero only at the Maintenance user level; for example, assigning Upload | Download at
        /// any other level stores 0.
        /// </summary>
        public SupportedTransfer SupportedTransfers
        {
            get { return _supportedTransfer; }
            protected set
            {
                if (CoreDeviceModel.DtmComponent.RuntimeInformation.UserInfo.Level == Fdt.UserInfo.UserLevel.Maintenance)
                    _supportedTransfer = value;
                else
                    _supportedTransfer = 0;
            }
        }

        /// <summary>
        /// Public event that the explicit IOnlineOperation.DeviceStatusChanged event adds handlers
        /// to and removes them from.
        /// </summary>
        public event DeviceStatusChangedEventHandler DeviceStatusChangedEvent;

        event DeviceStatusChangedEventHandler IOnlineOperation.DeviceStatusChanged
        {
            add { DeviceStatusChangedEvent += value; }
            remove { DeviceStatusChangedEvent -= value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// True from the start of StartCommunication until a start ends in ConnectedOnline;
        /// ConnectionDisturbed reads it to decide whether it should reconnect itself.
        /// </summary>
        private bool _connecting;
        private SupportedTransfer _supportedTransfer;


        #endregion

        #region Public Methods

        /// <summary>
        /// Must be called before any other member, since nearly all of them dereference
        /// CoreDeviceModel.
        /// </summary>
        public void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;
        }

        

        /// <summary>
        /// Notifies the UI, logs each cause, aborts every open child connection with its own abort
        /// message and clears them, then disables transfers; it goes offline and retries only when
        /// no start is in progress.
        /// </summary>
        public virtual void ConnectionDisturbed(AbortMessage message)
        {
            CoreDeviceModel.SendUiTopic(UiTopics.ConnectionDisturbTopic);
            message.Details.ForEach(m => Logger.Info($"Connection disturbed (Cause = '{m.Cause}', DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}', DtmState = '{DtmRuntimeInformation.DtmState}')"));

            var childCommunication = CoreDeviceModel.ChildCommunicationChannel?.Communication as CoreGatewayChildCommunication;
            if (childCommunication != null)
            {
                foreach (var openChildConnection in childCommunication.OpenChildConnections)
                {
                    // Each child connection's abort callback receives the abort message built for
                    // that connection's key.
                    openChildConnection.Value.Item2.AbortCallback.Invoke(GetAbortMessage(openChildConnection.Key));
                }

                // Cleared after all callbacks have run, so a later disturbance does not abort the
                // same connections twice.
                childCommunication.OpenChildConnections.Clear();
            }

            // Assigning 0 stores 0 whatever the user level is.
            SupportedTransfers = 0;

            // NOTE: Start communication needs to detect communication disconnect.
            if (!_connecting)
            {
                CoreDeviceModel.IsOnline = false;
                CoreDeviceModel.RefreshFunctions();
                RetryConnection();
            }
        }

        /// <summary>
        /// With no timeout this waits without limit; otherwise the value is in milliseconds and
        /// false is returned if the connect signal is not set in time.
        /// </summary>
        public bool WaitForConnectSignal(int? timeout = null)
        {
            return (timeout == null) ? _connectSignal.WaitOne() : _connectSignal.WaitOne((int)timeout);
        }
        #endregion

        #region ICoreDeviceCommunication Members

        public Guid CommunicationReference { get; private set; }

        /// <summary>
        /// Sends each request to the parent channel on its own and keeps only responses without
        /// ErrorInformation, retrying a request after a timeout or error. Failures are logged; the
        /// result is null unless every request got a good response.
        /// </summary>
        public virtual FdtList<TransactionResponse> HandleCommunicationRequests(FdtList<TransactionRequest> transactionRequests,
            bool sequentialRequests = true, byte maxRetryCount = 1)
        {
            // The configured retry count replaces the passed value, and the byte cast keeps the
            // low eight bits: 300 becomes 44, and 0 means no attempt, so any non-empty request
            // list returns null.
            maxRetryCount = (byte)CoreDeviceModel.CoreDeviceCommunication.CommunicationRetryCount;
            var handleComRequest = CoreDeviceModel.DtmComponent.DtmOperation.Execute<FdtList<TransactionResponse>>((context, token) =>
            {
                var transactionResponses = new FdtList<TransactionResponse>();
                foreach (var transactionRequest in transactionRequests)
                {
                    for (byte retryCount = 0; retryCount < maxRetryCount; retryCount++)
                    {
                        try
                        {

                            IAsyncResult ar = CoreDeviceModel.DtmComponent.ParentCommunicationChannel.Communication.BeginCommunicationRequest(
                                new FdtList<TransactionRequest>
                                {
                                    transactionRequest
                                }, CommunicationReference, null, null, null);

                            // The timeout is configured in seconds: 5 gives a 5000 ms wait, and 0
                            // only checks whether the request has already completed.
                            if (!ar.AsyncWaitHandle.WaitOne(CommunicationRequestTimeOut * 1000))
                            {
                                throw new TimeoutException();
                            }

                            var value = CoreDeviceModel.DtmComponent.ParentCommunicationChannel.Communication
                                .EndCommunicationRequest(ar).FirstOrDefault();

                            if (value == null) throw new Exception("transactionResponse is null");

                            // A response carrying ErrorInformation is turned into an exception
                            // below and counts as a failed attempt.
                            if (value.ErrorInformation == null)
                            {
                                transactionResponses.Add(value);

                                // No error -> Break out of retry loop
                                break;
                            }
                            throw new Exception($"Error reading value of {value.Id} from device." +
                                                $"Error: {value.ErrorInformation}");
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"Retry count: {retryCount}", e.Message);
                        }
                    }
                }
                // For example, three requests where one failed on every attempt give two
                // responses, so the partial results are dropped and null is returned.
                if (transactionResponses.Count != transactionRequests.Count) return null;

                return transactionResponses;
            }, null, null, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.ForegroundThread, "HandleComRequest", "HandleCommunicationRequests");

            // The operation is synchronous, so End returns its result, which may be null.
            return DtmOperation<FdtList<TransactionResponse>>.End(handleComRequest);
        }



        #endregion

        /// <summary>
        /// Byte by default; derived classes may override it.
        /// </summary>
        public virtual DataFormat DeviceDataFormat => DataFormat.Byte;

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern; the base Dispose(bool) does nothing, so derived classes
        /// override it to free their resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CoreDeviceCommunication()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion

        #region Protected Members
        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        /// <summary>
        /// Null when the component has no parent channel; StartCommunication stops its loop when
        /// this becomes null.
        /// </summary>
        protected IParentCommunication ParentCommunication => CoreDeviceModel.DtmComponent.ParentCommunicationChannel?.Communication;

        protected IDtmOperationController DtmOperationController => CoreDeviceModel.DtmComponent.DtmOperation;

        protected IDtmRuntimeInformation DtmRuntimeInformation => CoreDeviceModel.DtmComponent.RuntimeInformation;

        /// <summary>
        /// Seconds; set from the DtmCommunicationTimeOut setting at each StartCommunication.
        /// </summary>
        public ushort CommunicationRequestTimeOut { get; set; }

        /// <summary>
        /// Set from DtmCommunicationRetryCount at each StartCommunication and used as the attempt
        /// count in HandleCommunicationRequests.
        /// </summary>
        public ushort CommunicationRetryCount { get; set; }

        /// <summary>
        /// Reads the ProtocolInfoTC parameters from the device and compares, for each key, the
        /// stored property Value with its DeviceTypeCheckValue using current-culture rules. The
        /// first mismatch gives UnsupportedDevice, as does any exception, such as a null
        /// ParameterDetails or a missing key; an empty parameter list gives ExpectedDevice.
        /// </summary>
        protected virtual Task<DeviceTypeCheckResult> CheckDeviceType()
        {
            return Task.Run(() =>
            {
                try
                {
                    var frameData =
                        CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.ProtocolInfoTC);

                    ReadDataFromDevice(frameData, false, null);

                    var supported = true;
                    foreach (var param in frameData.ParameterDetails)
                    {
                        if (
                            !CoreDeviceModel.CoreData.CoreDataProperties.First(
                                    p => p.Key == param.Key)
                                .Value.DataItem.DeviceTypeCheckValue.Equals(
                                    CoreDeviceModel.CoreData.CoreDataProperties.First(
                                        p => p.Key == param.Key).Value.Value,
                                    StringComparison.CurrentCulture))
                        {
                            supported = false;
                            break;
                        }
                    }

                    return supported ? DeviceTypeCheckResult.ExpectedDevice : DeviceTypeCheckResult.UnsupportedDevice;
                }
                catch (Exception e)
                {
                    Logger.Warning("Unsupported Device. Error message: " + e.Message);
                    return DeviceTypeCheckResult.UnsupportedDevice;
                }
            });
        }

        #endregion

        #region ------GENERIC FUNCTIONS------
        /// <summary>
        /// Thread.Sleep blocks the calling thread for ReconnectDelay milliseconds before the await,
        /// so ConnectionDisturbed or the finishing start task is held that long; the new start then
        /// runs in Reconnect mode.
        /// </summary>
        private async void RetryConnection()
        {
            Logger.Info($"Retrying connection");

            Thread.Sleep((int)CoreDeviceModel.CoreData.DataModel.ReconnectDelay);
            
            await Task.Run(() =>
            {
                ((ICommunicationController)this).StartCommunication(ConnectMode.Reconnect);
            });
        }

        /// <summary>
        /// Runs only with a parent channel while ConnectedOnline; it races the device type check
        /// against a 5 second delay, and task.Result blocks until the first of the two completes.
        /// </summary>
        private void HeartbeatOnElapsed(object sender, System.Timers.ElapsedEventArgs elapsedEventArgs)
        {
            if (ParentCommunication != null && (DtmRuntimeInformation.DtmOnlineState == OnlineState.ConnectedOnline))
            {
                Logger.Info($"HEARTBEAT CHECK ====================================================================");

                var task = Task.WhenAny(CheckDeviceType(), Task.Run(() =>
                                {
                                    Task.Delay(TimeSpan.FromSeconds(5)).Wait();
                                    return Task.FromResult(DeviceTypeCheckResult.UnsupportedDevice);
                                }));

                var result = task.Result;
            }
        }

        /// <summary>
        /// Raises the event with the system tag and new status; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        protected virtual void OnDeviceStatusChangedEvent(Guid dtmsystemtag, DeviceStatus newdevicestatus)
        {
            DeviceStatusChangedEvent?.Invoke(dtmsystemtag, newdevicestatus);
        }

        #endregion
    }
}
