/*
 * Implements ILock with a single-slot semaphore, so read and write requests compete for the same
 * slot. Only one holder runs at a time.
 */
using System;
using System.Threading;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization {
	public class ExclusiveLock : ILock {
		
		#region class members
		
		private readonly Semaphore _semaphore;
		
		#endregion
		
		public ExclusiveLock() {
			// The initial and maximum counts are both 1, so the lock starts free.
			_semaphore = new Semaphore(1, 1);
		}
		
		#region ILock members

		/// <summary>
		/// A thread that already holds the slot and asks again blocks, because a semaphore does not
		/// track owning threads.
		/// </summary>
		public void ObtainWriteLock(int timeout) {
			if (!_semaphore.WaitOne(timeout))
				throw new TimeoutException("Timed out waiting for the write lock.");
		}
		
		public void ReleaseWriteLock() {
			_semaphore.Release();
		}
		
		public void ObtainReadLock(int timeout) {
			if (!_semaphore.WaitOne(timeout))
				throw new TimeoutException("Timed out waiting for the read lock.");
		}
		
		public void ReleaseReadLock() {
			_semaphore.Release();
		}

		#endregion
	}
}
