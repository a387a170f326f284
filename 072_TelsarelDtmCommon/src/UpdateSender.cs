namespace Telsarel.Dtm.Common
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Sends values one at a time through the given send function. A value handed in while a send
    /// runs waits; a newer value replaces a waiting one, so only the latest state is sent next.
    /// </summary>
    public class UpdateSender<T>
    {
        private readonly Func<T, Task> _sendAsync;
        private readonly object _lock = new object();
        private T _pending;
        private bool _hasPending;
        private bool _sending;
        private bool _stopped;
        private Task _sendLoop = Task.CompletedTask;

        public UpdateSender(Func<T, Task> sendAsync)
        {
            _sendAsync = sendAsync;
        }

        public void Update(T value)
        {
            lock (_lock)
            {
                if (_stopped)
                {
                    return;
                }

                _pending = value;
                _hasPending = true;
                if (!_sending)
                {
                    _sending = true;
                    _sendLoop = Task.Run(SendLoopAsync);
                }
            }
        }

        /// <summary>
        /// Drops a waiting value and completes when the send in progress has ended.
        /// </summary>
        public Task StopAsync()
        {
            lock (_lock)
            {
                _stopped = true;
                _hasPending = false;
                return _sendLoop;
            }
        }

        private async Task SendLoopAsync()
        {
            while (true)
            {
                T value;
                lock (_lock)
                {
                    if (!_hasPending)
                    {
                        _sending = false;
                        return;
                    }

                    value = _pending;
                    _hasPending = false;
                }

                try
                {
                    await _sendAsync(value).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // A failed send leaves the loop free for the next value.
                    lock (_lock)
                    {
                        _sending = false;
                    }

                    throw;
                }
            }
        }
    }
}
