using System.Threading;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization
{
    /// <summary>
    /// Read and write locks take the same single-count semaphore, so readers exclude each other as
    /// well as writers.
    /// </summary>
    public class ExclusiveLock : ILock
    {
        private readonly Semaphore _semaphore;

        public ExclusiveLock()
        {
            // Initial and maximum count are both 1, so at most one caller holds it.
            _semaphore = new Semaphore(1, 1);
        }

        public void ObtainWriteLock(int timeout)
        {
            _semaphore.WaitOne(timeout);
        }

        public void ReleaseWriteLock()
        {
            _semaphore.Release();
        }

        public void ObtainReadLock(int timeout)
        {
            _semaphore.WaitOne(timeout);
        }

        public void ReleaseReadLock()
        {
            _semaphore.Release();
        }
    }
}
