/*
 * Implements ILock with a one-count semaphore, so read and write locks are the same lock and only
 * one holder runs at a time. Waits throw TimeoutException after the timeout in milliseconds.
 */
using System;
using System.Threading;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization
{
    public class ExclusiveLock : ILock
    {
        private readonly Semaphore _semaphore;

        public ExclusiveLock()
        {
            _semaphore = new Semaphore(1, 1);
        }

        public void ObtainWriteLock(int timeout)
        {
            if (!_semaphore.WaitOne(timeout))
                throw new TimeoutException("Timed out waiting for the write lock.");
        }

        public void ReleaseWriteLock()
        {
            // Releasing when the count is already one throws SemaphoreFullException, so each
            // release must follow a successful obtain.
            _semaphore.Release();
        }

        public void ObtainReadLock(int timeout)
        {
            if (!_semaphore.WaitOne(timeout))
                throw new TimeoutException("Timed out waiting for the read lock.");
        }

        public void ReleaseReadLock()
        {
            _semaphore.Release();
        }
    }
}
