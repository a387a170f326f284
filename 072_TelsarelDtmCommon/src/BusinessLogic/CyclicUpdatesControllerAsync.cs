using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Threading;


namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// Handles update requests and controlls the lifetime of a <see cref="IOnlineDataUpdateServiceAsync"/>.
    /// </summary>
    public class CyclicUpdatesControllerAsync : ICyclicUpdatesController
    {
        private readonly IOnlineDataUpdateServiceAsync _onlineDataUpdateService;
        private int _updateCounter;
        /// <summary>
        /// The count allows one, so only one signal is handled at a time and the start and stop
        /// calls never overlap.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Signals are queued first so they are handled in the order they were sent, whatever order
        /// the handlers gain the semaphore.
        /// </summary>
        private readonly ConcurrentQueue<RegistrationSignals> _queue = new ConcurrentQueue<RegistrationSignals>();

        /// <summary>
        /// The signal to be handled by the signal queue
        /// </summary>
        private enum RegistrationSignals
        {
            Register = 0,

            Unregister = 1,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CyclicUpdatesControllerAsync"/> class.
        /// </summary>
        /// <param name="onlineDataUpdateService">Online data update service that should be controlled.</param>
        public CyclicUpdatesControllerAsync(IOnlineDataUpdateServiceAsync onlineDataUpdateService)
        {
            this._onlineDataUpdateService = onlineDataUpdateService;
        }

        /// <summary>
        /// Registers for cyclic online data updates.
        /// </summary>
        /// <returns>Unregistration handle that is used to terminate cyclic updates.</returns>
        public IDisposable RegisterForUpdates()
        {
            // Each register sends one Unregister when its handle is disposed; the reference count
            // depends on this pairing.
            this.StartSignal(RegistrationSignals.Register);
            return new DisposableHandle(
                () =>
                    {
                        this.StartSignal(RegistrationSignals.Unregister);
                    });
        }

        /// <summary>
        /// Enqueue signal and start processing
        /// </summary>
        /// <param name="registrationSignal">The signal that need to be enqueued</param>
        private void StartSignal(RegistrationSignals registrationSignal)
        {
            this._queue.Enqueue(registrationSignal);
            // One handler is started for each signal and each handler takes one signal, so the
            // queue drains even when the handlers run out of order.
            this.StartSignalHandler();
        }

        /// <summary>
        /// Starts processing of the signal, by taking element from the queue
        /// </summary>
        private async void StartSignalHandler()
        {
            // async void: the caller never awaits this, so a register call returns before the
            // service has started.
            await this._semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                if (this._queue.TryDequeue(out var signal))
                {
                    await this.ProcessSignalAsync(signal).ConfigureAwait(false);
                }
            }

            // Make sure that exceptions never leave the API and make sure we release the _semaphore to prevent a deadlock
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }
            finally
            {
                this._semaphore.Release();
            }
        }

        /// <summary>
        /// Process an enqueued signal, in a allowed order, by starting and stopping the <see cref="_onlineDataUpdateService"/>
        /// </summary>
        /// <param name="signal">The signal that need to be handled</param>
        private async Task ProcessSignalAsync(RegistrationSignals signal)
        {
            if (signal == RegistrationSignals.Register)
            {
                // Only the change from 0 to 1 starts the service; further registrations only raise
                // the count.
                this._updateCounter++;
                if (this._updateCounter == 1)
                {
                    await this._onlineDataUpdateService.StartAsync().ConfigureAwait(false);
                }
            }
            else
            {
                // Only the change from 1 to 0 stops it; an extra unregister drives the count below
                // zero, and a later register then never reaches 1.
                this._updateCounter--;
                if (this._updateCounter == 0)
                {
                    await this._onlineDataUpdateService.StopAsync().ConfigureAwait(false);
                }
            }
        }
    }
}
