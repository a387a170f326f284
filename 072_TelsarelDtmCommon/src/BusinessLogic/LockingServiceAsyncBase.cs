/*
 * Claims exclusive access to a device by writing a random 16-bit identifier into a lock register
 * and reading it back, and shares that one device lock among any number of callers. The first
 * LockDeviceAsync call writes the register and starts a one-shot refresh timer. Later calls only
 * add a LockInfo entry, and each call returns a disposable handle whose disposal removes its
 * entry. When the last entry goes, the register is written back to zero. Timer ticks and
 * reconnects rewrite the register, and a failed rewrite drops every entry and calls each lock-lost
 * callback. One semaphore serializes all of these paths over the shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    public abstract class LockingServiceAsyncBase<TRequest, TResponse> : ILockingService<TRequest, TResponse>, IDisposable where TRequest : TransactionRequest where TResponse : TransactionResponse
    {
        /// <summary>
        /// Refresh period. The timer is one-shot and is re-armed only after a refresh that confirms
        /// the lock.
        /// </summary>
        private const int RefreshLockIntervalInMilliseconds = 45000;
        private readonly OnlineParameterModel _onlineDataset;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDtmLogger _logger;
        private readonly string _lockParameterId;
        private readonly Timer _refreshTimer;
        private readonly Func<CommunicationState> _communicationStateGetter;
        /// <summary>
        /// Random.Next(1, ushort.MaxValue) yields 1 to 65534, so the identifier is never 0, the
        /// value GetDeviceLockState reads as Unlocked.
        /// </summary>
        private readonly ushort _randomLockIdentifier = (ushort)new Random().Next(1, ushort.MaxValue);
        /// <summary>
        /// Holds one entry per handed-out handle. The register holds a single value, so all entries
        /// share one device lock, and the first entry's connection is used to refresh it.
        /// </summary>
        private readonly IDictionary<Guid, LockInfo<TRequest, TResponse>> _locks = new Dictionary<Guid, LockInfo<TRequest, TResponse>>();
        /// <summary>
        /// Guards _locks and the register accesses. It is not reentrant, so the private helpers run
        /// with it already held and must not take it again.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        protected LockingServiceAsyncBase(OnlineParameterModel onlineDataset, IInternalCommunicationAsync<TRequest, TResponse> communication, IEventAggregator eventAggregator, IDtmLogger logger, string lockParameterId)
        {
            _communicationStateGetter = () => communication.CommunicationState;
            _onlineDataset = onlineDataset;
            _eventAggregator = eventAggregator;
            _logger = logger;
            _lockParameterId = lockParameterId;
            _eventAggregator.ConnectionStateChanged += HandleConnectionStateChanged;
            _eventAggregator.ParameterChanged += HandleParameterChanged;
            // Created without a due time, so it does not fire until SetRefreshTimer calls Change.
            _refreshTimer = new Timer(HandleTimerTick);
        }

        public event EventHandler<DeviceLockStateChangedEventArgs> DeviceLockStateChanged;

        public DeviceLockState DeviceLockState => GetDeviceLockState();

        public async Task<Result<IDisposable>> LockDeviceAsync(IDeviceConnection<TRequest, TResponse> deviceConnection, Action lockLostCallback, CancellationToken cancellationToken)
        {
            await _semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                return await ThreadSafeLockDeviceAsync(deviceConnection, lockLostCallback, cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        protected abstract Task<ushort> ReadLockRegisterAsync(IDeviceConnection<TRequest, TResponse> deviceConnection, CancellationToken cancellationToken);

        /// <summary>
        /// Derived classes write the register; this class writes either the random identifier, to
        /// claim or refresh the lock, or 0 to release it.
        /// </summary>
        protected abstract Task WriteLockRegisterAsync(IDeviceConnection<TRequest, TResponse> deviceConnection, ushort newLockValue, CancellationToken cancellationToken);

        private async void UnlockDevice(Guid lockId)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await UnlockDeviceAsync(lockId).ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                _logger.LogError(this, exception, "Exception while trying to unlock.");
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async void HandleConnectionStateChanged(object sender, EventArgs e)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await ConnectionStateChangeHandlingAsync().ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async void HandleTimerTick(object state)
        {
            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                await RefreshDeviceLockAsync().ConfigureAwait(false);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private void HandleParameterChanged(object sender, ParameterChangedEventArgs e)
        {
            // Reacts only to online value changes that may include the lock parameter. A null
            // ChangedParameters list counts as possibly containing it, so the state is re-read and
            // raised.
            if (e.ParameterValueChanged && e.DataSource == DataSource.Online && (e.ChangedParameters == null || e.ChangedParameters.Contains(_lockParameterId)))
            {
                OnDeviceLockStateChanged(DeviceLockState);
            }
        }

        private async Task<Result<IDisposable>> ThreadSafeLockDeviceAsync(IDeviceConnection<TRequest, TResponse> deviceConnection, Action lockLostCallback, CancellationToken cancellationToken)
        {
            // Only the first lock touches the device; while entries exist, the register already
            // holds this identifier and the new caller just shares it. If claiming fails, nothing
            // is added and an error result is returned.
            if (!_locks.Any())
            {
                var locked = await LockDeviceAsync(deviceConnection, cancellationToken).ConfigureAwait(false);
                if (!locked)
                {
                    return Result<IDisposable>.CreateErrorResult(UserMessages.DeviceIsCurrentlyLocked);
                }
                SetRefreshTimer();
            }

            var lockId = Guid.NewGuid();
            _locks.Add(lockId, new LockInfo<TRequest, TResponse>(lockId, lockLostCallback, deviceConnection));
            return new DisposableHandle(() => UnlockDevice(lockId));
        }

        private DeviceLockState GetDeviceLockState()
        {
            // Reads the online parameter value, not the device register. For example, 0 gives
            // Unlocked, a value equal to the identifier gives LockedByThisDtm, and any other value
            // gives LockedByOtherDtm.
            var deviceLockState = _onlineDataset.ParameterAccess.GetParameterValue<uint>(_lockParameterId);
            if (deviceLockState == 0)
            {
                return DeviceLockState.Unlocked;
            }
            if (deviceLockState == _randomLockIdentifier)
            {
                return DeviceLockState.LockedByThisDtm;
            }

            return DeviceLockState.LockedByOtherDtm;
        }

        private async Task ConnectionStateChangeHandlingAsync()
        {
            // Only Running triggers a refresh here; Disturbed and other states leave the locks
            // untouched.
            var online = _communicationStateGetter() == CommunicationState.Running;
            if (online && _locks.Any())
            {
                await RefreshDeviceLockAsync().ConfigureAwait(false);
            }
        }

        private async Task<bool> LockDeviceAsync(IDeviceConnection<TRequest, TResponse> deviceConnection, CancellationToken cancellationToken)
        {
            // Write-then-read check: if the value read back is not this identifier, the claim
            // counts as failed.
            await WriteLockRegisterAsync(deviceConnection, _randomLockIdentifier, cancellationToken).ConfigureAwait(false);
            var lockRegisterValue = await ReadLockRegisterAsync(deviceConnection, cancellationToken).ConfigureAwait(false);
            return lockRegisterValue == _randomLockIdentifier;
        }

        private void SetRefreshTimer()
        {
            try
            {
                // Due in 45 seconds with no period, so each successful refresh schedules the next
                // one.
                _refreshTimer.Change(RefreshLockIntervalInMilliseconds, Timeout.Infinite);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private async Task UnlockDeviceAsync(Guid lockId)
        {
            // An id not in the dictionary, for example one already dropped when the lock was lost,
            // is ignored.
            if (!_locks.TryGetValue(lockId, out var lockInfo))
            {
                return;
            }
            _locks.Remove(lockId);

            // The register is cleared only when the last entry goes, using the departing entry's
            // connection. Failures are swallowed, so the entry stays removed even if the write
            // failed.
            if (!_locks.Any())
            {
                try
                {
                    await WriteLockRegisterAsync(lockInfo.Connection, 0, CancellationToken.None).ConfigureAwait(false);
                    OnDeviceLockStateChanged(DeviceLockState.Unlocked);
                }
                catch
                {
                    // ignored
                }
            }
        }

        private async Task RefreshDeviceLockAsync()
        {
            // Any entry's connection serves, since all entries share the same device lock. With no
            // entries there is nothing to refresh, and the timer is not re-armed.
            var lockInfo = _locks.Values.FirstOrDefault();
            if (lockInfo == null)
            {
                return;
            }

            var locked = false;
            try
            {
                locked = await LockDeviceAsync(lockInfo.Connection, CancellationToken.None).ConfigureAwait(false);
            }
            catch
            {
                // ignored
            }

            if (locked)
            {
                SetRefreshTimer();
            }
            else
            {
                // Callbacks run on a copy before the dictionary is cleared, so any handle disposed
                // later finds its id gone.
                foreach (var @lock in _locks.Values.ToList())
                {
                    @lock.LockLostCallback();
                }
                _locks.Clear();
                OnDeviceLockStateChanged(DeviceLockState.Unknown);
            }
        }

        public void OnDeviceLockStateChanged(DeviceLockState newDeviceLockState)
        {
            // Handler exceptions are swallowed so that the lock, unlock and timer paths calling
            // this are not interrupted by subscribers.
            if (DeviceLockStateChanged == null)
            {
                return;
            }
            try
            {
                DeviceLockStateChanged(this, new DeviceLockStateChangedEventArgs(newDeviceLockState));
            }
            catch (Exception)
            {
                // ignored because event handler threw an exception
            }
        }

        public virtual void Dispose()
        {
            _eventAggregator.ConnectionStateChanged -= HandleConnectionStateChanged;
            _eventAggregator.ParameterChanged -= HandleParameterChanged;
        }
    }
}
