/*
 * Runs the user's AsyncCallback with a caller-side IAsyncResult once both the completion signal
 * and that result object are present, in whichever order they arrive. If InvokeCallback comes
 * first, it stores the flag. SetAsyncResult then marks the result completed and queues the
 * callback on the thread pool. Otherwise InvokeCallback marks the result and runs the callback
 * directly while holding the lock.
 */
using System;
using System.Threading;
using AppDomainExtension.Carriers.AsyncResult;

namespace AppDomainExtension.Carriers.AsyncCallback
{
    internal class CallerAsyncCallbackHolder : CallerHolderBase
    {
        private readonly System.AsyncCallback _asyncCallback;
        private readonly object _lock = new object();
        private bool _alreadyCompleted;
        private CallerAsyncResultCarrier _asyncResult;
        private bool _completedSynchronously;
        private bool _isReady;

        public CallerAsyncCallbackHolder(System.AsyncCallback asyncCallback)
        {
            _asyncCallback = asyncCallback;
        }

        public void InvokeCallback(bool completedSynchronously)
        {
            lock(_lock)
            {
                if (!_isReady)
                {
                    _alreadyCompleted = true;
                    _completedSynchronously = completedSynchronously;
                    return;
                }
                _asyncResult.SetCompleted(completedSynchronously);
                _asyncCallback(_asyncResult);
            }
        }

        public void SetAsyncResult(CallerAsyncResultCarrier resultCarrier)
        {
            lock (_lock)
            {
                _asyncResult = resultCarrier;
                _isReady = true;
                if (_alreadyCompleted)
                {
                    _asyncResult.SetCompleted(_completedSynchronously);
                    // Queuing keeps the user callback out of the lock and off the thread that
                    // called SetAsyncResult. The lambda reads _asyncResult when it runs, and only
                    // this method ever assigns that field.
                    ThreadPool.QueueUserWorkItem(state => _asyncCallback(_asyncResult));
                }
            }
        }
    }
}
