using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Extension methods that allow a ReaderWriterLockSlim to be used with a using-clause
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class ReaderWriterLockSlimExtensions
    {
        #region Nested classes to support reader locks

        /// <summary>
        /// Holds a read lock until it is disposed
        /// </summary>
        private sealed class ReaderLockToken : IDisposable
        {
            private readonly ReaderWriterLockSlim _lock;

            public ReaderLockToken(ReaderWriterLockSlim @lock)
            {
                if (@lock == null)
                {
                    throw new ArgumentNullException("lock");
                }
                _lock = @lock;
                // The lock is entered in the constructor, so the token only exists while the lock
                // is held and Dispose must run exactly once.
                _lock.EnterReadLock();
            }


            #region IDisposable Membe

            public void Dispose()
            {
                // Disposing twice calls ExitReadLock twice and throws, since the lock is no longer
                // held.
                _lock.ExitReadLock();
            } 
            #endregion
        }
        #endregion Nested classes to support reader locks

        #region Nested classes to support writer locks

        /// <summary>
        /// Holds a write lock until it is disposed
        /// </summary>
        private sealed class WriterLockToken : IDisposable
        {
            private readonly ReaderWriterLockSlim _lock;

            public WriterLockToken(ReaderWriterLockSlim @lock)
            {
                if (@lock == null)
                {
                    throw new ArgumentNullException("lock");
                }
                _lock = @lock;
                // EnterWriteLock blocks until all readers and writers leave; a thread already
                // holding a read lock on the same lock will throw here.
                _lock.EnterWriteLock();
            }

            #region Implementation of IDisposable

            public void Dispose()
            {
                _lock.ExitWriteLock();
            } 

            #endregion
        }
        #endregion Nested classes to support writer locks

        /// <summary>
        /// Extensionmethod to support using-clause!
        /// USAGE:
        /// var lock = new ReaderWriterLockSlim();
        /// using(lock.Read())
        /// {
        ///     // Code ist thread safe
        /// }
        /// </summary>
        public static IDisposable Read(this ReaderWriterLockSlim lockObject)
        {
            // Checked here as well so the exception names the extension's own parameter.
            if (lockObject == null)
            {
                throw new ArgumentNullException("lockObject");
            }

            return new ReaderLockToken(lockObject);
        }
        /// <summary>
        /// Extensionmethod to support using-clause!
        /// USAGE:
        /// var lock = new ReaderWriterLockSlim();
        /// using(lock.Write())
        /// {
        ///     // Code ist thread safe
        /// }
        /// </summary>
        public static IDisposable Write(this ReaderWriterLockSlim lockObject)
        {
            if (lockObject == null)
            {
                throw new ArgumentNullException("lockObject");
            }

            return new WriterLockToken(lockObject);
        }
    }
}
