using SydaRio.DtmManager.FdtIntegration;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.ParameterExposure;
using Resources = Telsarel.Dtm.Common.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SydaRio.DtmManager.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This class has the responsibility to update the online values of the DTM
    /// </summary>
    public class OnlineDataUpdateService : IOnlineDataUpdateService
    {
        private readonly CommunicationProviderBase _communicationProvider;
        private readonly IDeviceCommunication _deviceCommunication;
        private readonly DeviceModelBase _deviceModel;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Starts signalled so Start does not block until a stop is in progress; StopTimer resets
        /// it and sets it again when done.
        /// </summary>
        private readonly ManualResetEventSlim _startAllowed = new ManualResetEventSlim(true);
        /// <summary>
        /// Starts signalled; it is reset while an update cycle reads the device, so Pause blocks
        /// until such a cycle finishes.
        /// </summary>
        private readonly ManualResetEventSlim _pauseReady = new ManualResetEventSlim(true);
        private Guid _connection;
        private bool _isInErrorState;
        private List<string> _parametersToUpdate;
        private readonly int _updateIntervalInMilliSeconds;
        private Timer _updateTimer;
        private bool _pause;
        private readonly object _parametersRegistrationLock = new object();



        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineDataUpdateService"/> class.
        /// </summary>
        /// <param name="deviceModel">A reference to the device model.</param>
        /// <param name="deviceCommunication">The device communication.</param>
        /// <param name="updateIntervalInMilliseconds">The update interval.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="communicationProvider">The communication provider.</param>
        public OnlineDataUpdateService(DeviceModelBase deviceModel, IDeviceCommunication deviceCommunication, int updateIntervalInMilliseconds, IEventAggregator eventAggregator, CommunicationProviderBase communicationProvider)
        {
            _deviceModel = deviceModel;
            _deviceCommunication = deviceCommunication;
            _updateIntervalInMilliSeconds = updateIntervalInMilliseconds;
            _eventAggregator = eventAggregator;
            _communicationProvider = communicationProvider;
            _parametersToUpdate = new List<string>();
            _isInErrorState = false;
            _pause = false;
        }

        #region Interface Implementation

        /// <summary>
        /// Stops the cyclic update service.
        /// </summary>
        public IAsyncResult BeginStop(AsyncCallback callback, object state)
        {
            var operation = new DtmOperation("OnlineDataUpdateService.Stop", this.StopTimer, callback, state);
            _deviceModel.DtmComponent.DtmOperation.Start(operation);
            return operation;
        }

        public void EndStop(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Registers all distinct parameters which must be updated each cycle.
        /// </summary>
        /// <param name="parametersToRead">The parameters which must be registered.</param>
        public void RegisterParametersToUpdate(IList<string> parametersToRead)
        {
            lock (_parametersRegistrationLock)
            {
                _parametersToUpdate.AddRange(parametersToRead);
                // Duplicates are removed after every registration; registering ["A","B"] then
                // ["B","C"] leaves ["A","B","C"]. The list is replaced, not changed in place, so
                // copies taken by the timer are unaffected.
                _parametersToUpdate = _parametersToUpdate.Distinct().ToList();
            }
        }

        /// <summary>
        /// Async Pausing of the update service
        /// </summary>
        /// <param name="callback">The callback invoked when pausing has completed.</param>
        /// <returns>The asynchronous result of the pause operation.</returns>
        public IAsyncResult BeginPause(AsyncCallback callback)
        {
            var operation = new DtmOperation("OnlineDataUpdateService.Pause", Pause, callback, null);
            _deviceModel.DtmComponent.DtmOperation.Start(operation);
            return operation;
        }

        /// <summary>
        /// Ends the asynchronous call
        /// </summary>
        /// <param name="asyncResult">The asynchronous result of the pause operation.</param>
        public void EndPause(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Pause the update by setting an internal flag.
        /// </summary>
        /// <param name="op">dummy parameter</param>
        public void Pause(DtmOperationContext op)
        {
            _pause = true;
            // While an update cycle is reading the device, the pause operation does not
            // complete until that cycle ends.
            _pauseReady.Wait();//Block further actions until pausing has been completed.
        }

        /// <summary>
        /// Resumes the update service by clearing the internal flag.
        /// </summary>
        public void Resume()
        {
            _pause = false;
        }

        /// <summary>
        /// Starts the cyclic update service.
        /// </summary>
        public void Start()
        {
            // Blocks while StopTimer is running, so a new timer is not created before the old one
            // is disposed and the connection closed.
            _startAllowed.Wait();

            _pause = false;
            _updateTimer = new Timer(HandleTimerTick);
            // One-shot timer firing after 10 ms; each tick re-arms it in UpdateData, so ticks
            // never overlap.
            _updateTimer.Change(10, Timeout.Infinite);
        }

        #endregion

        private void TryGetConnection()
        {
            // A new connection is requested only when none is held or the held one is no longer
            // known to the provider.
            if(_connection == Guid.Empty || !IsValidConnection())
            {
                _connection = _deviceModel.CommunicationProvider.EndGetConnection(_deviceModel.CommunicationProvider.BeginGetConnection(null, null));
            }
        }

        private bool IsValidConnection()
        {
            try
            {
                // Validity is judged only by whether this lookup throws; any exception counts as
                // invalid.
                _communicationProvider.GetConnectionCommunicationReference(_connection);
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        #region Timer Handling

        /// <summary>
        /// Handles the timer tick. Executes the main method of this class, which is the update of the online values.
        /// </summary>
        /// <param name="state">The timer argument. Unused.</param>
        private void HandleTimerTick(object state)
        {
            List<string> parametersToRead;
            lock(_parametersRegistrationLock)
            {
                // A snapshot is taken under the lock so registrations can continue while the
                // device is read.
                parametersToRead = new List<string>(_parametersToUpdate);
            }
            UpdateData(parametersToRead);
        }

        private void StopTimer(DtmOperationContext context)
        {
            _startAllowed.Reset();
            // The timer is stopped before disposal, and the dispose notification is awaited so no
            // tick is still running when the connection closes.
            _updateTimer.Change(Timeout.Infinite, Timeout.Infinite);
            using(var notification = new ManualResetEvent(false))
            {
                _updateTimer.Dispose(notification);
                notification.WaitOne();
            }

            if (IsValidConnection())
            {
                _deviceModel.CommunicationProvider.EndCloseConnection(_deviceModel.CommunicationProvider.BeginCloseConnection(_connection, null));
                _connection = Guid.Empty;
            }

            _startAllowed.Set();
            // Set after a stop, as no update cycle is running any more.
            _pauseReady.Set();
        }

        #endregion

        private void UpdateData(List<string> parametersToRead)
        {
            try
            {
                // Skipped entirely when paused or nothing is registered, but the timer is still
                // re-armed below.
                if (parametersToRead.Any() && !_pause)
                {
                    // Reset during the read so a pause requested now waits until this cycle ends.
                    _pauseReady.Reset();//We are not ready for canceling until we are paused
                    TryGetConnection();
                    List<string> changedParametersId = _deviceCommunication.ReadParametersFromDevice(parametersToRead).ToList();

                    //updated parameters are available
                    if(changedParametersId.Any())
                    {
                        //The source of the change is not the DTM itself
                        _eventAggregator.OnParameterChanged(changedParametersId, DataSource.Device, false, true, true);
                    }

                    // Recovery is reported once, on the first successful cycle after an error.
                    if(_isInErrorState)
                    {
                        _isInErrorState = false;
                        _eventAggregator.OnErrorConditionChanged(false, null);
                    }
                    _pauseReady.Set();
                }
            }
            catch(Exception exception)
            {
                // If the read fails, _pauseReady is set again, so a pending pause completes.
                _pauseReady.Set();
                _isInErrorState = true;
                UpdateErrorData(exception);
            }

            // Restart timer. Update is executed regardless of success or failure.
            // Failure may occur when the module is deactivated.
            try
            {
                // Re-armed after both success and failure, so polling continues at the configured
                // interval.
                _updateTimer.Change(_updateIntervalInMilliSeconds, Timeout.Infinite);
            }
            catch(ObjectDisposedException)
            {
                // The timer has already been disposed by stopping the service.
            }
        }

        /// <summary>
        /// Updates the online values with the covered connection error.
        /// </summary>
        /// <param name="ex">Source of error.</param>
        private void UpdateErrorData(Exception ex)
        {
            // Connection is terminated?!
            if(!IsValidConnection())
            {
                var oldCulture = Thread.CurrentThread.CurrentUICulture;
                // The message resource is looked up in the device model culture, and the thread
                // culture is restored afterwards.
                Thread.CurrentThread.CurrentUICulture = _deviceModel.CurrentCulture;
                _eventAggregator.OnErrorConditionChanged(true, Resources.UserMessages.OnlineUI_ConnectionDisturbed_Message);
                Thread.CurrentThread.CurrentUICulture = oldCulture;
            }
            else
            {
                // Other exceptions
                _eventAggregator.OnErrorConditionChanged(true, ex.Message);
            }
        }
    }
}
