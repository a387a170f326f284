/*
 * Implements ILock over ReaderWriterLock: many readers can hold the lock together, while a writer
 * holds it alone. On timeout the acquire calls throw ApplicationException, and releases must come
 * from the thread that acquired the lock.
 */
namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization
{
    using System.Threading;

    internal class ReadWriteLock : ILock
    {
        private readonly ReaderWriterLock _lock;

        public ReadWriteLock()
        {
            _lock = new ReaderWriterLock();
        }

        public void ObtainWriteLock(int timeout)
        {
            _lock.AcquireWriterLock(timeout);
        }

        public void ReleaseWriteLock()
        {
            _lock.ReleaseWriterLock();
        }

        public void ObtainReadLock(int timeout)
        {
            _lock.AcquireReaderLock(timeout);
        }

        public void ReleaseReadLock()
        {
            _lock.ReleaseReaderLock();
        }
    }
}
