/*
 * Caller-side IAsyncResult that pairs a CalleAsyncResultCarrier with the caller's AsyncState. It
 * starts not completed, with an unsignaled ManualResetEvent. SetCompleted records the synchronous
 * flag, marks the result completed and sets the event, which then stays signaled for every later
 * waiter. The finalizer disconnects the carrier, because that carrier's lease never expires on its
 * own.
 */
using System;
using System.Threading;

namespace AppDomainExtension.Carriers.AsyncResult
{
    internal class CallerAsyncResultCarrier : IAsyncResult
    {
        private readonly CalleAsyncResultCarrier _asyncResultCarrier;
        private readonly object _asyncState;
        private readonly ManualResetEvent _waitHandle;
        private bool _completedSynchronously;
        private bool _isCompleted;

        public CallerAsyncResultCarrier(CalleAsyncResultCarrier asyncResultCarrier, object asyncState)
        {
            _asyncResultCarrier = asyncResultCarrier;
            _isCompleted = false;
            _asyncState = asyncState;
            _completedSynchronously = false;
            _waitHandle = new ManualResetEvent(false);
        }

        ~CallerAsyncResultCarrier()
        {
            _asyncResultCarrier.Disconnect();
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return _waitHandle; }
        }

        public object AsyncState
        {
            get { return _asyncState; }
        }

        public bool CompletedSynchronously
        {
            get { return _completedSynchronously; }
        }

        public CalleAsyncResultCarrier GetCalleAsyncResultCarrier()
        {
            return _asyncResultCarrier;
        }

        public void SetCompleted(bool completedSynchronously)
        {
            _completedSynchronously = completedSynchronously;
            _isCompleted = true;
            // The flags are written before the event is set, so code that wakes from
            // AsyncWaitHandle reads the completed state.
            _waitHandle.Set();
        }
    }
}
