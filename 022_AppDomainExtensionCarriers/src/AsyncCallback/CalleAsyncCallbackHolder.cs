/*
 * Bridges an AsyncCallback to the caller-side holder and passes on only the CompletedSynchronously
 * flag. A completion that arrives before SetReady is recorded and is forwarded when SetReady runs.
 * After SetReady, each completion is forwarded at once. The shared lock makes the ready check and
 * the record atomic, so a completion that races SetReady is not lost.
 */
using System;

namespace AppDomainExtension.Carriers.AsyncCallback
{
    internal class CalleAsyncCallbackHolder : CalleHolderBase
    {
        private readonly CallerAsyncCallbackHolder _originalDelegate;
        private readonly object _lock = new object();
        private bool _alreadyCompleted;
        private bool _completedSynchronously;
        private bool _isReady;

        public CalleAsyncCallbackHolder(CallerAsyncCallbackHolder callerAsyncCallbackHolder)
            :base(callerAsyncCallbackHolder)
        {
            _originalDelegate = callerAsyncCallbackHolder;
            _isReady = false;
            _alreadyCompleted = false;
            _completedSynchronously = false;
        }

        private void InvokeDelegate(IAsyncResult ar)
        {
            lock(_lock)
            {
                if (!_isReady)
                {
                    _alreadyCompleted = true;
                    _completedSynchronously = ar.CompletedSynchronously;
                    return;
                }
                // Only the bool crosses to the caller side; the IAsyncResult itself stays here.
                _originalDelegate.InvokeCallback(ar.CompletedSynchronously);
            }
        }
        
        public System.AsyncCallback GetAsyncCallback()
        {
            return InvokeDelegate;
        }

        /// <summary>
        /// Call this once the caller side can accept callbacks. It flushes any completion that was
        /// recorded earlier.
        /// </summary>
        public void SetReady()
        {
            lock(_lock)
            {
                _isReady = true;
                if (_alreadyCompleted)
                {
                    _originalDelegate.InvokeCallback(_completedSynchronously);
                }
            }
        }
    }
}
