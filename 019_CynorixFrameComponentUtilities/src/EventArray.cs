using System;
using System.Threading;

namespace Cynorix.FrameComponent.Utilities
{
    /// <summary>
    /// Event array with almost 64 count events.
    /// </summary>
    public class EventArray : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Create an event group instance with
        /// almost 64 events.
        /// </summary>
        /// <param name="size">Event count</param>
        public EventArray(int size)
        {
            // WaitHandle.WaitAll and WaitAny accept at most 64 handles, so size must stay within 1
            // to 64.
            _eventCount = size;
            _events = new EventWaitHandle[_eventCount];
            for (int i = 0; i < _eventCount; i++)
                _events[i] = new AutoResetEvent(true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Release the managed/unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < _eventCount; ++i)
                _events[i].Close();
        }

        /// <summary>
        /// Wait signaling all events.
        /// </summary>
        /// <param name="millisecondsTimeout"></param>
        /// <returns></returns>
        public bool WaitAll(int millisecondsTimeout = Timeout.Infinite)
        {
            // Succeeds only once every slot has been released, meaning no work holds a slot;
            // returns false on timeout.
            bool signaled = WaitHandle.WaitAll(_events, millisecondsTimeout);
            if (signaled)
                for (int i = 0; i < _eventCount; ++i)
                    _events[i].Set();
            return signaled;
        }

        /// <summary>
        /// Signal an event.
        /// </summary>
        /// <param name="index">Event index</param>
        public void SetEvent(int index)
        {
            _events[index].Set();
        }

        /// <summary>
        /// Request event to inactive an event in the event group.
        /// </summary>
        /// <returns></returns>
        public int RequestEvent(int millisecondsTimeout = Timeout.Infinite)
        {
            // WaitAny on auto-reset events atomically resets the one it returns, so that index is
            // owned by the caller until released; returns WaitHandle.WaitTimeout if none frees in
            // time.
            return WaitHandle.WaitAny(_events, millisecondsTimeout);
        }

        /// <summary>
        /// Release a corresponding event.
        /// </summary>
        /// <param name="index">Event index</param>
        public void ReleaseEvent(int index)
        {
            // Setting the event makes the slot claimable again by the next RequestEvent.
            _events[index].Set();
        }

        #endregion

        #region Members

        private readonly int _eventCount;
        private readonly EventWaitHandle[] _events;

        #endregion
    }
}
