/*
 * Adapts ReaderWriterLock to ILock: many readers may hold it together, while a writer holds it
 * alone.
 */
using System.Threading;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization {
	internal class ReadWriteLock : ILock {
		
		#region Class Members
		
		private readonly ReaderWriterLock _lock;
		
		#endregion
		
		#region Construction and Destruction
		
		public ReadWriteLock() {
			_lock = new ReaderWriterLock();
		}
		
		#endregion
		
		#region ILock members
		
		public void ObtainWriteLock(int timeout) {
			// On timeout, ReaderWriterLock throws an ApplicationException instead of returning
			// false; a timeout of -1 waits indefinitely.
			_lock.AcquireWriterLock(timeout);
		}
		
		public void ReleaseWriteLock() {
			_lock.ReleaseWriterLock();
		}
		
		public void ObtainReadLock(int timeout) {
			_lock.AcquireReaderLock(timeout);
		}
		
		public void ReleaseReadLock() {
			_lock.ReleaseReaderLock();
		}
		
		#endregion
	}
}
