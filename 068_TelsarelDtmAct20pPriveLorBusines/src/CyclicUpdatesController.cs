using System;
using Telsarel.Dtm.Common;
using Telsarel.Dtm.Common.BusinessLogic;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic
{
    /// <summary>
    /// Runs the online data update service while at least one page is registered for cyclic
    /// updates; a pause (for example during a calibration) stops it until it is resumed.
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
                _registrations++;
                if (_registrations == 1 && !_paused)
                {
                    _onlineDataUpdateService.Start();
                }
            }

            return new DisposableHandle(Unregister);
        }

        public void PauseUpdates()
        {
            lock (_lock)
            {
                if (!_paused && _registrations > 0)
                {
                    Stop();
                }
                _paused = true;
            }
        }

        public void ResumeUpdates()
        {
            lock (_lock)
            {
                if (_paused && _registrations > 0)
                {
                    _onlineDataUpdateService.Start();
                }
                _paused = false;
            }
        }

        private void Unregister()
        {
            lock (_lock)
            {
                _registrations--;
                if (_registrations == 0 && !_paused)
                {
                    Stop();
                }
            }
        }

        private void Stop()
        {
            _onlineDataUpdateService.EndStop(_onlineDataUpdateService.BeginStop(null, null));
        }
    }
}
