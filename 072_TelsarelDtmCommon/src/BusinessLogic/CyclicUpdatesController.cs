using System;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// Handles update requests and controls the lifetime of a synchronous <see cref="IOnlineDataUpdateService"/>:
    /// it polls while at least one page is registered; a pause (a calibration) stops it until it is resumed.
    /// </summary>
    public class CyclicUpdatesController : ICyclicUpdatesController
    {
        private readonly IOnlineDataUpdateService _onlineDataUpdateService;
        private readonly object _lock = new object();
        private int _registrations;
        private bool _paused;

        public CyclicUpdatesController(IOnlineDataUpdateService onlineDataUpdateService)
        {
            _onlineDataUpdateService = onlineDataUpdateService;
        }

        public IDisposable RegisterForUpdates()
        {
            lock (_lock)
            {
                if (++_registrations == 1 && !_paused)
                    _onlineDataUpdateService.Start();
            }
            return new DisposableHandle(() =>
            {
                lock (_lock)
                {
                    if (--_registrations == 0 && !_paused)
                        Stop();
                }
            });
        }

        public void PauseUpdates()
        {
            lock (_lock)
            {
                if (!_paused && _registrations > 0)
                    Stop();
                _paused = true;
            }
        }

        public void ResumeUpdates()
        {
            lock (_lock)
            {
                if (_paused && _registrations > 0)
                    _onlineDataUpdateService.Start();
                _paused = false;
            }
        }

        private void Stop() => _onlineDataUpdateService.EndStop(_onlineDataUpdateService.BeginStop(null, null));
    }
}
