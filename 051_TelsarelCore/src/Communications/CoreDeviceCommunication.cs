/*
 * Connects a device through the parent communication channel, then lets the frame read, write and
 * query it while a timer checks that it still answers. StartCommunication runs on a pool thread
 * and walks the online states: it calls the handler for the current state until a handler leaves
 * the state unchanged, then acts on the final state. It sets up the online or offline flags, or
 * schedules a retry. Three ManualResetEvents order start and stop: a stop waits until a running
 * start has finished walking the states, and that start waits before its final step until the stop
 * is done. Reads and writes stop the heartbeat while they run and restart it afterwards.
 * Subclasses supply the actual connect, disconnect and device I/O.
 */
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.ErrorHandling;
using Fdt.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Timer = System.Timers.Timer;

namespace Telsarel.Core.Communications
{
    public abstract partial class CoreDeviceCommunication : ICoreDeviceCommunication, IDisposable
    {
        /// <summary>
        /// Shared by all instances and also used inside the handler lambdas of _onlineStateHandler.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDeviceCommunication>.GetLogger();

        /// <summary>
        /// Starts set and is reset by every StartCommunication. It is set again only when that
        /// start ends ConnectedOnline, so WaitForConnectSignal waits for a successful connect.
        /// </summary>
        private readonly ManualResetEvent _connectSignal = new ManualResetEvent(true);
        /// <summary>
        /// Reset while StartCommunication walks the states. BeginStopCommunication waits on it so
        /// it never disconnects in the middle of a connect.
        /// </summary>
        private readonly ManualResetEvent _startingSignal = new ManualResetEvent(true);
        /// <summary>
        /// Reset for the length of a stop. StartCommunication waits on it before its final step, so
        /// it never marks the device online while a stop is running.
        /// </summary>
        private readonly ManualResetEvent _stoppingSignal = new ManualResetEvent(true);
        private readonly Timer _heartbeat;
        /// <summary>
        /// True from the start of a connect attempt until it ends online. ConnectionDisturbed
        /// checks it so it does not start a second retry while a start is still running.
        /// </summary>
        private bool _connecting;

        protected CoreDeviceCommunication()
        {
            // The timer fires once (AutoReset false) and each path re-arms it by hand, so
            // heartbeat checks never overlap. A new check starts about 1010 ms after the last one
            // is re-armed.
            _heartbeat = new Timer(1010) {AutoReset = false};
            _heartbeat.Elapsed += HeartbeatOnElapsed;
        }

        /// <summary>
        /// Initialize sets this. Every derived property dereferences it, so Initialize must run
        /// before any other member is used.
        /// </summary>
        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        /// <summary>
        /// Null once the parent channel is gone. StartCommunication and the heartbeat use this as
        /// their reason to stop.
        /// </summary>
        protected IParentCommunication ParentCommunication =>
            CoreDeviceModel.DtmComponent.ParentCommunicationChannel?.Communication;

        protected IDtmOperationController DtmOperationController => CoreDeviceModel.DtmComponent.DtmOperation;

        protected IDtmRuntimeInformation DtmRuntimeInformation => CoreDeviceModel.DtmComponent.RuntimeInformation;

        public abstract ConnectRequest ConnectRequest { get; }
        public abstract DisconnectRequest DisconnectRequest { get; }

        public void Initialize(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;
        }

        async void ICommunicationController.StartCommunication(ConnectMode onlineConnectMode)
        {
            // The body runs on the thread pool and blocks there on Connect, Disconnect and the
            // signals, not on the caller's thread.
            await Task.Run(() =>
            {
                if (ParentCommunication == null)
                {
                    Logger.Info("Parent communication channel no longer available.");
                    // This early return happens before the signals are reset, so _startingSignal
                    // and _connectSignal keep their earlier state.
                    return;
                }

                Logger.Info($"START COMMUNICATION (System Tag: {DtmRuntimeInformation.DtmSystemTag})");
                _connecting = true;
                _heartbeat.Stop();
                _startingSignal.Reset();
                _connectSignal.Reset();

                // A disturbed state left over from an earlier attempt is handled as standby, so
                // the Connect handler runs again.
                OnlineState actualOnlineState = DtmRuntimeInformation.DtmOnlineState == OnlineState.NotConnectedDisturbed
                    ? OnlineState.NotConnectedStandby
                    : DtmRuntimeInformation.DtmOnlineState;

                // Example trace: Standby runs Connect and the state becomes
                // ConnectedCheckingDevice. That handler checks the device and the state becomes
                // ConnectedOnline. The ConnectedOnline handler only logs, so the state is
                // unchanged and the loop breaks.
                while (ParentCommunication != null)
                {
                    try
                    {
                        Logger.Info($"Handling {actualOnlineState}");
                        if (_onlineStateHandler.ContainsKey(actualOnlineState))
                        {
                            _onlineStateHandler[actualOnlineState].Invoke(this, onlineConnectMode);
                        }
                        else
                        {
                            Logger.Info($"No handler for state {actualOnlineState}");
                        }
                    }
                    catch (Exception e)
                    {
                        // A failing handler is logged and the loop still compares states, so a
                        // state change made before the failure is still followed.
                        Logger.Error(e);
                    }

                    // The loop ends once a handler leaves the state unchanged. States with no
                    // handler also end here, unless the state changed meanwhile.
                    if (actualOnlineState == DtmRuntimeInformation.DtmOnlineState)
                    {
                        break;
                    }

                    actualOnlineState = DtmRuntimeInformation.DtmOnlineState;
                }

                Logger.Info($"Last DtmOnlineState = {DtmRuntimeInformation.DtmOnlineState}");

                Logger.Info($"END COMMUNICATION (System Tag: {DtmRuntimeInformation.DtmSystemTag})");
                _startingSignal.Set();
                // Blocks here while a BeginStopCommunication is running, so the final step sees
                // the state that the stop left behind.
                _stoppingSignal.WaitOne();

                Logger.Info($"Final DtmOnlineState = {DtmRuntimeInformation.DtmOnlineState}");
                switch (DtmRuntimeInformation.DtmOnlineState)
                {
                    case OnlineState.ConnectedOnline:
                        CoreDeviceModel.IsOnline = true;
                        // Setting transfers to Full has effect only for a user at Full level; see
                        // the SupportedTransfers setter.
                        SupportedTransfers = SupportedTransfer.Full;
                        CoreDeviceModel.RefreshFunctions();
                        CoreDeviceModel.SendUiTopic(UiTopics.ConnectionOnlineTopic);
                        _connectSignal.Set();
                        _connecting = false;
                        _heartbeat.Start();
                        break;
                    case OnlineState.NotConnectedDisturbed:
                        // Any final state other than these two leaves _connecting true and
                        // _connectSignal reset.
                        RetryConnection();
                        break;
                }
            });
        }

        IAsyncResult ICommunicationController.BeginStopCommunication(ProgressCallback progress, AsyncCallback callback,
            object asyncState)
        {
            return
                DtmOperationController.Execute(
                    (context, token) =>
                    {
                        // Reset before waiting, so a start that finishes while this stop runs
                        // holds at its _stoppingSignal wait.
                        _stoppingSignal.Reset();
                        Logger.Info(
                            $"Disconnecting (DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}')");

                        try
                        {
                            Logger.Info("Waiting for start communication to complete (if running).");
                            _startingSignal.WaitOne();
                            Logger.Info("Continuing disconnection.");

                            if (DtmRuntimeInformation.DtmOnlineState == OnlineState.ConnectedOnline)
                            {
                                // Disconnect runs only from ConnectedOnline. The offline flags,
                                // topic and function refresh below run in every case, even after
                                // an error.
                                Disconnect().Wait();
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e);
                        }

                        Logger.Info(
                            $"Disconnected (DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}')");

                        CoreDeviceModel.IsOnline = false;
                        CoreDeviceModel.SendUiTopic(UiTopics.ConnectionOfflineTopic);
                        CoreDeviceModel.RefreshFunctions();
                        _stoppingSignal.Set();
                        _heartbeat.Stop();
                    }, callback, asyncState);
        }

        void ICommunicationController.EndStopCommunication(IAsyncResult asyncResult)
        {
            try
            {
                // Failures of the stop operation end here and are only logged; they do not reach
                // the caller.
                DtmOperation.End(asyncResult);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        IAsyncResult IOnlineOperation.BeginReadDataFromDevice(ProgressCallback progress,
            AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                _heartbeat.Stop();

                // A null asyncState marks a call from the frame. Internal callers pass their own
                // ICoreParameterDataIdValue. A non-null state of another type is not
                // frame-invoked, yet still reads the mappable set.
                bool frameInvoked = asyncState == null;
                ICoreParameterDataIdValue parameterData = asyncState as ICoreParameterDataIdValue ??
                                                          CoreDeviceModel.CoreData.GetParameterDataIdAndValues(
                                                              Filter.OnlyMappable);

                // This return comes before the try, so the finally that restarts the heartbeat
                // does not run on this path.
                if (!CoreDeviceModel.IsOnline)
                {
                    Logger.Info("Device offline");
                    // Null ParameterDetails is how callers that passed their own parameter data
                    // see a failed or skipped read.
                    parameterData.ParameterDetails = null;
                    return;
                }

                try
                {
                    ReadDataFromDevice(parameterData, frameInvoked, progress);
                    if (frameInvoked)
                    {
                        // After a full device read, the writable values are stored in the instance
                        // data source. The DTM data is then marked modified and the device marked
                        // in sync.
                        CoreDeviceModel.InstanceDataSource
                            .WriteData(
                                CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.WritableOnly))
                            .Wait();

                        CoreDeviceModel.SetModifiedInDtm(ModificationInDtm.Data);
                        CoreDeviceModel.SetModifiedInDevice(ModificationInDevice.Nothing);
                        CoreDeviceModel.CoreData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = false);
                        CoreDeviceModel.SendUiTopic(UiTopics.DatasetLoadedFromDeviceTopic);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    parameterData.ParameterDetails = null;
                    if (frameInvoked)
                    {
                        // Only a frame read marks every property uncertain. A successful frame
                        // read clears the mark above. The exception is not rethrown.
                        CoreDeviceModel.CoreData.CoreDataProperties.Values.ForEach(p => p.IsUncertain = true);
                    }
                }
                finally
                {
                    _heartbeat.Start();
                }
            }, callback, asyncState, DtmOperationExecutionType.Synchronized, DtmOperationThreadType.Default,
                "ReadWriteSync");
        }

        void IOnlineOperation.CancelReadDataFromDevice(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        void IOnlineOperation.EndReadDataFromDevice(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        IAsyncResult IOnlineOperation.BeginWriteDataToDevice(ProgressCallback progress,
            AsyncCallback callback, object asyncState)
        {
            return DtmOperationController.Execute((context, token) =>
            {
                // Unlike the read, this offline check comes before the heartbeat stops, so the
                // heartbeat keeps running.
                if (!CoreDeviceModel.IsOnline)
                {
                    Logger.Info("Device offline");
                    return;
                }

                _heartbeat.Stop();

                bool frameInvoked = asyncState == null;
                ICoreParameterDataIdValue parameterData = asyncState as ICoreParameterDataIdValue ??
                                                          CoreDeviceModel.CoreData.GetParameterDataIdAndValues(
                                                              Filter.WritableOnly);

                try
                {
                    if (frameInvoked)
                    {
                        // The stored instance data is loaded into the properties first, matched by
                        // key to property name; keys with no matching property are skipped. Then
                        // the whole mappable set goes to the device.
                        CoreDeviceModel.InstanceDataSource.ReadData(parameterData).Result.ForEach(r =>
                        {
                            CoreDeviceModel.CoreData.CoreDataProperties.Values.FirstOrDefault(
                                    b => r.Key == b.Property.Name)
                                ?.SetInternalValue(r.Value);
                        });

                        WriteDataToDevice(
                            CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.OnlyMappable), true, progress);

                        CoreDeviceModel.SetModifiedInDevice(ModificationInDevice.Nothing);
                        CoreDeviceModel.SetModifiedInDtm(ModificationInDtm.Data);
                        CoreDeviceModel.SendUiTopic(UiTopics.DatasetStoredToDeviceTopic);
                    }
                    else
                    {
                        // Values passed in are first applied to the matching properties, so the
                        // model matches what gets written.
                        parameterData.ParameterDetails.ForEach(a =>
                        {
                            CoreDeviceModel.CoreData.CoreDataProperties.Values.FirstOrDefault(
                                    b => a.Key == b.Property.Name)
                                ?.SetInternalValue(a.Value);
                        });

                        WriteDataToDevice(parameterData, false, progress);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    if (frameInvoked)
                    {
                        // Only frame-invoked writes rethrow. Internal callers get only the log
                        // entry and no failure marker.
                        throw;
                    }
                }
                finally
                {
                    // Flags and the stored topic are updated only after a successful frame write.
                    _heartbeat.Start();
                }
            }, callback, asyncState, DtmOperationExecutionType.Synchronized, DtmOperationThreadType.Default,
                "ReadWriteSync");
        }

        void IOnlineOperation.CancelWriteDataToDevice(IAsyncResult asyncResult)
        {
            DtmOperation.Cancel(asyncResult);
        }

        void IOnlineOperation.EndWriteDataToDevice(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        IAsyncResult IOnlineOperation.BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback,
            object asyncState)
        {
            // Runs the subclass's ReadDeviceStatus through the operation controller.
            // EndReadDeviceStatus reads the result back from that operation.
            return DtmOperationController.Execute((context, token) => { return ReadDeviceStatus(); }, callback,
                asyncState);
        }

        DeviceStatus IOnlineOperation.EndReadDeviceStatus(IAsyncResult asyncResult)
        {
            return DtmOperation<DeviceStatus>.End(asyncResult);
        }

        public abstract void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked,
            ProgressCallback progress);

        public abstract void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked,
            ProgressCallback progress);

        public abstract DeviceStatus ReadDeviceStatus();

        public event DeviceStatusChangedEventHandler DeviceStatusChangedEvent;

        event DeviceStatusChangedEventHandler IOnlineOperation.DeviceStatusChanged
        {
            add => DeviceStatusChangedEvent += value;
            remove => DeviceStatusChangedEvent -= value;
        }

        /// <summary>
        /// An instance field, so each lambda gets its owner as d and the connect mode as c. It is
        /// used only by the StartCommunication loop; the loop only logs states missing from it.
        /// </summary>
        private readonly Dictionary<OnlineState, Action<CoreDeviceCommunication, ConnectMode>>
            _onlineStateHandler =
                new Dictionary<OnlineState, Action<CoreDeviceCommunication, ConnectMode>>
                {
                    {
                        OnlineState.NotConnectedStandby, (d, c) =>
                        {
                            Logger.Info(
                                $"NotConnectedStandby: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}");

                            // Blocks the start thread until the subclass's Connect completes, with
                            // no timeout.
                            d.Connect(c).Wait();
                        }
                    },
                    {
                        OnlineState.ConnectedCheckingDevice, (d, c) =>
                        {
                            Logger.Info(
                                $"ConnectedCheckingDevice: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}");

                            try
                            {
                                // Exceptions from the read are turned into Unsupported inside
                                // CheckDeviceType. This catch covers only the
                                // FdtConnectionAbortedException type.
                                DeviceTypeCheckResult deviceTypeCheckResult = d.CheckDeviceType().Result;
                                d.ParentCommunication.SetDeviceTypeCheckResult(deviceTypeCheckResult);
                            }
                            catch (FdtConnectionAbortedException ex)
                            {
                                Logger.Error(ex.Message);
                            }
                        }
                    },
                    {
                        OnlineState.ConnectedOnline,
                        (d, c) =>
                        {
                            Logger.Info(
                                $"ConnectedOnline: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}");
                        }
                    },
                    {
                        OnlineState.Disconnecting, (d, c) =>
                        {
                            Logger.Info(
                                $"Disconnecting: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}");

                            // Waits at most 10000 ms. On timeout, the start loop goes on with
                            // whatever state is current.
                            bool disconnectResult = d.Disconnect().Wait(10000);
                            if (!disconnectResult)
                            {
                                Logger.Info("Disconnect took too long. Timeout.");
                            }
                        }
                    },
                    {
                        OnlineState.NotConnectedDisturbed, (d, c) =>
                        {
                            Logger.Info(
                                $"NotConnectedDisturbed: DtmState = {d.DtmRuntimeInformation.DtmState}, DtmOnlineState = {d.DtmRuntimeInformation.DtmOnlineState}");
                        }
                    },
                };

        /// <summary>
        /// A device counts as supported when reading its CheckDevice parameter set does not throw.
        /// Any exception gives Unsupported. Used both while connecting and by the heartbeat.
        /// </summary>
        private Task<DeviceTypeCheckResult> CheckDeviceType()
        {
            return Task.Run(() =>
            {
                try
                {
                    ICoreParameterDataIdValue parameterData = CoreDeviceModel.CoreData.GetParameterDataIdAndValues(Filter.CheckDevice);
                    ReadDataFromDevice(parameterData, false, null);

                    return DeviceTypeCheckResult.Supported;
                }
                catch (Exception e)
                {
                    Logger.Warning($"Unsupported Device. Error message: {e.Message}");
                    return DeviceTypeCheckResult.Unsupported;
                }
            });
        }

        /// <summary>
        /// async void, and the sleep runs before the first await, so the caller's thread is blocked
        /// for ReconnectDelay. Callers are StartCommunication, the heartbeat handler and
        /// ConnectionDisturbed. The restart always uses Permanentonline, whatever mode was first
        /// requested.
        /// </summary>
        private async void RetryConnection()
        {
            Logger.Info("Retrying connection");

            Thread.Sleep((int) CoreDeviceModel.CoreData.DataModel.ReconnectDelay);
            await Task.Run(() =>
            {
                ((ICommunicationController) this).StartCommunication(ConnectMode.Permanentonline);
            });
        }

        private void HeartbeatOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Stopped at once so a long check cannot overlap with another tick.
            _heartbeat.Stop();

            if (ParentCommunication != null &&
                DtmRuntimeInformation.DtmOnlineState == OnlineState.ConnectedOnline)
            {
                Logger.Info(
                    "HEARTBEAT CHECK ====================================================================");

                // Device no longer communicates but is still pluggable to a USB slot.
                Task<DeviceTypeCheckResult> deviceTypeCheckResult = Task.WhenAny(CheckDeviceType(), Task.Run(() =>
                {
                    // The 5000 ms branch wins WhenAny if the device read has not finished by then.
                    // The check then counts as Unsupported, and the read keeps running in the
                    // background.
                    Task.Delay(5000).Wait();
                    return Task.FromResult(DeviceTypeCheckResult.Unsupported);
                })).Result;

                // The outer .Result is the task that finished first; this .Result is its check
                // result.
                if (deviceTypeCheckResult.Result != DeviceTypeCheckResult.Supported)
                {
                    Logger.Warning("Heartbeat check failed.");
                    SupportedTransfers = SupportedTransfer.None;
                    CoreDeviceModel.IsOnline = false;
                    CoreDeviceModel.SendUiTopic(UiTopics.ConnectionDisturbTopic);
                    CoreDeviceModel.RefreshFunctions();
                    // Returns without re-arming, because a successful retried start restarts the
                    // heartbeat when it ends online.
                    RetryConnection();
                    return;
                }
            }

            // Re-armed on every tick, even when offline, so polling continues until Stop or
            // Dispose. A failed check leaves re-arming to the retried start.
            _heartbeat.Start();
        }

        public virtual void ConnectionDisturbed(AbortMessage message)
        {
            CoreDeviceModel.SendUiTopic(UiTopics.ConnectionDisturbTopic);

            message.Details.ForEach(
                msg => Logger.Info(
                    $"Connection disturbed (Cause = '{msg.Cause}', DtmOnlineState = '{DtmRuntimeInformation.DtmOnlineState}', DtmState = '{DtmRuntimeInformation.DtmState}')"));

            SupportedTransfers = SupportedTransfer.None;
            // While a start is running, this only clears transfers; that start's final step calls
            // RetryConnection if it ends NotConnectedDisturbed.
            if (!_connecting)
            {
                _heartbeat.Stop();
                CoreDeviceModel.IsOnline = false;
                CoreDeviceModel.RefreshFunctions();
                RetryConnection();
            }
        }

        /// <summary>
        /// Timeout is in milliseconds; null waits with no limit. Returns false only when the
        /// timeout expires before a successful connect.
        /// </summary>
        public bool WaitForConnectSignal(int? timeout = null)
        {
            if (timeout.HasValue)
            {
                return _connectSignal.WaitOne(timeout.Value);
            }

            return _connectSignal.WaitOne();
        }

        virtual protected void OnDeviceStatusChangedEvent(Guid dtmsystemtag, DeviceStatus newdevicestatus)
        {
            // Copied to a local so a handler removed on another thread between the check and the
            // call cannot cause a null invoke.
            var handler = DeviceStatusChangedEvent;
            handler?.Invoke(dtmsystemtag, newdevicestatus);
        }

        private Cynorix.Dtm.SupportedTransfer _supportedTransfer;

        public Cynorix.Dtm.SupportedTransfer SupportedTransfers
        {
            get => _supportedTransfer;
            protected set
            {
                // Any value set by a user below Full level is stored as None. For example,
                // assigning Full for a lower-level user leaves transfers at None.
                if (CoreDeviceModel.DtmComponent.RuntimeInformation.UserInfo.Level == Fdt.UserInfo.UserLevel.Full)
                {
                    _supportedTransfer = value;
                }
                else
                {
                    _supportedTransfer = SupportedTransfer.None;
                }
            }
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CoreDeviceCommunication()
        {
            Dispose(false);
        }

        /// <summary>
        /// Only Dispose() releases the timer. The finalizer path does nothing, because the timer is
        /// a managed object. The handler is removed before Close so that no further ticks reach
        /// this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _heartbeat.Stop();
                _heartbeat.Elapsed -= HeartbeatOnElapsed;
                _heartbeat.Close();
                _heartbeat.Dispose();
            }
        }

        #endregion
    }
}
