/*
 * Keeps a set of device parameters refreshed on a timer while a connection is open, and publishes
 * the refreshed parameter names as online changes. StartAsync takes the semaphore, connects, runs
 * one refresh whose failure is ignored, and arms a one-shot timer. Each tick refreshes only when
 * the communication is running and then re-arms the timer, so refreshes never overlap. StopAsync
 * stops and disposes the timer, awaits the last refresh, disconnects and releases the semaphore
 * taken in StartAsync. Start and stop must alternate, because calling either out of order throws
 * InvalidOperationException.
 */
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.ParameterExposure;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Cynorix.Communication;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.TapApm;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public class CommonOnlineDataUpdateService<TRequest, TResponse> : IOnlineDataUpdateServiceAsync
        where TRequest : TransactionRequest
        where TResponse : TransactionResponse
    {
        private readonly IInternalCommunicationAsync<TRequest, TResponse> _communication;
        private readonly int _updateIntervalInMilliseconds;
        private readonly IDeviceCommunicationAsync _deviceCommunication;
        private readonly IEnumerable<string> _parametersToUpdate;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDtmLogger _logger;
        /// <summary>
        /// Goes from NotRunning to Running in StartAsync, and from Running through Stopping back to
        /// NotRunning in StopAsync; ticks act only in Running.
        /// </summary>
        private OperationState _state = OperationState.NotRunning;
        private Guid? _connection;
        /// <summary>
        /// Held from a successful connect in StartAsync until the end of StopAsync, so it stays
        /// taken for the whole running period.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private Timer _updateTimer;
        /// <summary>
        /// Last refresh started by a tick; it starts as a completed task so StopAsync can await it
        /// even if no tick has run.
        /// </summary>
        private Task _runningUpdate = Task.CompletedTask;

        public CommonOnlineDataUpdateService(
            IInternalCommunicationAsync<TRequest, TResponse> communication,
            int updateIntervalInMilliseconds,
            IDeviceCommunicationAsync deviceCommunication,
            IEnumerable<string> parametersToUpdate,
            IEventAggregator eventAggregator,
            IDtmLogger logger)
        {
            _communication = communication;
            _updateIntervalInMilliseconds = updateIntervalInMilliseconds;
            _deviceCommunication = deviceCommunication;
            _parametersToUpdate = parametersToUpdate;
            _eventAggregator = eventAggregator;
            _logger = logger;
        }

        public async Task StartAsync()
        {
            if (_state != OperationState.NotRunning)
            {
                throw new InvalidOperationException("OnlineDataUpdateService has already been started.");
            }
            await _semaphore.WaitAsync().ConfigureAwait(false);

            // A failing connect releases the semaphore again and leaves the state NotRunning, so
            // StartAsync can be called once more.
            try
            {
                _connection = await _communication.ConnectAsync(StopCommunicationCallback, null, CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception)
            {
                _semaphore.Release();
                throw;
            }

            try
            {
                // Initial refresh before the first tick; any failure is swallowed so the service
                // still reaches Running.
                await UpdateDataAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Exception on connect can be ignored here 
            }

            _state = OperationState.Running;
            _updateTimer = new Timer(HandleTimerTick);
            // One-shot schedule: the due time is the interval and the period is infinite, so the
            // next tick fires only when HandleTimerTick re-arms it. With 1000 ms and a refresh
            // taking 300 ms, ticks come roughly 1300 ms apart.
            _updateTimer.Change(_updateIntervalInMilliseconds, Timeout.Infinite);
        }

        private async Task StopCommunicationCallback()
        {
            // Completes only once the semaphore is free, which while the service is running means
            // after StopAsync releases it.
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // Nothing to do, since nothing is pending.
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public async Task StopAsync()
        {
            if (_state != OperationState.Running)
            {
                throw new InvalidOperationException("OnlineDataUpdateService can't be stopped if it is not in state 'Running'.");
            }

            // Set before the timer is touched so that a tick already queued returns without
            // starting a refresh.
            _state = OperationState.Stopping;

            // Cancels any pending due time before the timer is disposed.
            _updateTimer.Change(Timeout.Infinite, Timeout.Infinite);
            using (var resetEvent = new ManualResetEvent(false))
            {
                // Dispose with a wait handle signals once all queued callbacks have returned; a
                // tick returns at its first await, so the refresh it started is awaited as well
                // (its failure is logged by the tick), and no refresh runs after the disconnect below.
                _updateTimer.Dispose(resetEvent);
                await resetEvent.WaitOneAsync().ConfigureAwait(false);
            }
            // WhenAny completes when the last refresh finishes, without rethrowing its exception.
            await Task.WhenAny(_runningUpdate).ConfigureAwait(false);

            await _communication.DisconnectAsync(_connection.Value).ConfigureAwait(false);
            // After a disconnect the field holds an empty Guid rather than null.
            _connection = Guid.Empty;

            _state = OperationState.NotRunning;

            // Releases the hold taken in StartAsync, so a later StartAsync can acquire it again.
            _semaphore.Release();
        }

        /// <summary>
        /// async void timer callback: nothing awaits it, so every exception has to be caught here.
        /// </summary>
        private async void HandleTimerTick(object state)
        {
            if (_state != OperationState.Running)
            {
                return;
            }

            try
            {
                // If the communication is not Running, the tick skips the refresh but still
                // re-arms the timer below.
                if (_communication.CommunicationState == CommunicationState.Running)
                {
                    _runningUpdate = UpdateDataAsync();
                    await _runningUpdate.ConfigureAwait(false);
                }
            }
            catch (FdtConnectionAbortedException)
            {
                _logger.LogInfo(this, "Periodical updated failed due to aborted connection.");
            }
            catch (ApplicationException exception)
            {
                _logger.LogError(this, exception, "Exception occured on periodical update.");
            }
            catch (Exception exception)
            {
                _logger.LogError(this, exception, "Exception occured on periodical update.");
            }

            try
            {
                // Re-arming only after the refresh has finished keeps refreshes sequential.
                _updateTimer.Change(_updateIntervalInMilliseconds, Timeout.Infinite);
            }
            catch (ObjectDisposedException)
            {
                // In this case, the timer was disposed and we really should not do anything further, since we are cleaning up.
            }
        }

        private async Task UpdateDataAsync()
        {
            var updatedItems = await _deviceCommunication.RefreshOnlineDatasetFromDeviceAsync(_communication, _parametersToUpdate).ConfigureAwait(false);

            // Trigger event aggregator - make sure material is evaluated as online data
            var itemsList = updatedItems as IList<string> ?? updatedItems?.ToList();

            // A null or empty result raises no parameter-changed event.
            if (itemsList != null && itemsList.Any())
            {
                _eventAggregator.OnParameterChanged(itemsList, DataSource.Online, false, true, true);
            }
        }

        private enum OperationState
        {
            NotRunning,
            Running,
            Stopping
        }
    }

}
