using System;
using System.Threading;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This class provides extension methods for the ReaderWriterLockSlim class.
    /// </summary>
    public static class ReaderWriterLockSlimExtensions
    {
        /// <summary>
        /// Enters the read lock.
        /// </summary>
        /// <param name="obj">The synchronization object.</param>
        /// <returns>The disposable token.</returns>
        public static IDisposable Read(this ReaderWriterLockSlim obj)
        {
            // The lock is entered when the token is created; wrap the call in a using block so it
            // is always released.
            return new ReadLockToken(obj);
        }

        /// <summary>
        /// Enters the write lock.
        /// </summary>
        /// <param name="obj">The synchronization object.</param>
        /// <returns>The disposable token.</returns>
        public static IDisposable Write(this ReaderWriterLockSlim obj)
        {
            return new WriteLockToken(obj);
        }

        /// <summary>
        /// This class extends the read lock ability for the ReaderWriteLock by the "using"-statement.
        /// </summary>
        private sealed class ReadLockToken : IDisposable
        {
            private ReaderWriterLockSlim _sync;

            /// <summary>
            /// Initializes a new instance of the <see cref="ReadLockToken"/> class.
            /// </summary>
            /// <param name="sync">The synchronization object.</param>
            public ReadLockToken(ReaderWriterLockSlim sync)
            {
                _sync = sync;
                // The field is set before entering; if EnterReadLock throws, the constructor fails
                // and no token exists to dispose.
                sync.EnterReadLock();
            }

            #region Interface Implementation

            /// <summary>
            /// Performs actions after the using statement.
            /// </summary>
            public void Dispose()
            {
                if(_sync != null)
                {
                    // Releasing the lock, to be available for other threads.
                    _sync.ExitReadLock();
                    // Clearing the field makes a second Dispose a no-op instead of a second
                    // ExitReadLock.
                    _sync = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// This class extends the write lock ability for the ReaderWriteLock by the "using"-statement.
        /// </summary>
        private sealed class WriteLockToken : IDisposable
        {
            private ReaderWriterLockSlim _sync;

            /// <summary>
            /// Initializes a new instance of the <see cref="WriteLockToken"/> class.
            /// </summary>
            /// <param name="sync">The synchronization object.</param>
            public WriteLockToken(ReaderWriterLockSlim sync)
            {
                _sync = sync;
                // Entering the write lock blocks until all readers and writers have left.
                sync.EnterWriteLock();
            }

            #region Interface Implementation

            /// <summary>
            /// Performs actions after the using statement.
            /// </summary>
            public void Dispose()
            {
                if(_sync != null)
                {
                    // Releasing the lock, to be available for other threads.
                    _sync.ExitWriteLock();
                    // Clearing the field prevents a second ExitWriteLock on repeated Dispose.
                    _sync = null;
                }
            }
            #endregion
        }
    }
}
