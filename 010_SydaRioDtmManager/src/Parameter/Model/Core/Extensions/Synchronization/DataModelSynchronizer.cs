/*
 * Wraps another data model so that every call passes through one shared ILock. Each IReadAccess
 * method runs its delegate under the read lock, and each IWriteAccess method runs under the write
 * lock. The lock is released in a finally block even when the inner call throws. ReadAccess and
 * WriteAccess both return the same inner object, and Lock exposes the very lock instance that
 * object uses. All waits pass timeout -1, so a call blocks until the lock is free.
 */
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Synchronization {
	public class DataModelSynchronizer : IDataModel, IDataModelSynchronizer {
		
		#region Field Definitions
		
		/// <summary>
		/// One object serves both read and write access; it holds the wrapped model and the same
		/// lock as _lock.
		/// </summary>
		private readonly SynchronizerImpl _synchronizerImpl;
		private readonly ILock _lock;
		
		#endregion
		
		#region Construction and Destruction
		
		/// <summary>
		/// Defaults to ReadWriteLock, so several readers can run together while a writer gets
		/// exclusive access.
		/// </summary>
		public DataModelSynchronizer(IDataModel dataModel)
			: this(dataModel, new ReadWriteLock()) { }
		
		/// <summary>
		/// Passing an ExclusiveLock serializes reads as well. Passing a lock shared with another
		/// synchronizer makes both models wait on the same lock.
		/// </summary>
		public DataModelSynchronizer(IDataModel dataModel, ILock otherLock) {
			_lock = otherLock;
			
			// Create access classes
			_synchronizerImpl = new SynchronizerImpl(dataModel, _lock);
		}
		
		#endregion
		
		#region Parameters
		
		public virtual IReadAccess ReadAccess {
			get { return _synchronizerImpl; }
		}
		
		public virtual IWriteAccess WriteAccess {
			get { return _synchronizerImpl; }
		}
		
		/// <summary>
		/// This is the same instance the access methods lock on, so outside code that obtains it is
		/// serialized with them.
		/// </summary>
		public ILock Lock {
			get { return _lock; }
		}
		
		#endregion
		
		/// <summary>
		/// Provides access using locking to the underlying DataModel.
		/// </summary>
		private class SynchronizerImpl : IReadAccess, IWriteAccess {
			
			/// <summary>
			/// Constructs the access object based on the given parameters.
			/// </summary>
			/// <param name="dataModel">The model to access.</param>
			/// <param name="theLock">The lock to use.</param>
			public SynchronizerImpl(IDataModel dataModel, ILock theLock) {
				_dataModel = dataModel;
				_lock = theLock;
			}
			
			
			#region IReadAccess members
			
			public bool IsValidPath(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.IsValidPath(path); });
			}
			
			public ElementType GetElementType(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.GetElementType(path); });
			}
			
			public object GetTag(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.GetTag(path); });
			}
			
			public StorageClass GetStorageClass(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.GetStorageClass(path); });
			}
			
			public ITypeInfo GetTypeInfo(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.GetTypeInfo(path); });
			}
			
			public object GetConstraints(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.GetConstraints(path); });
			}
			
			public object GetValue(ElementPath path) {
				return DoWithReadLock(delegate { return _dataModel.ReadAccess.GetValue(path); });
			}
			
			/// <summary>
			/// The action runs once per path while the read lock is held. With the default lock,
			/// other threads' writes wait until the whole walk ends.
			/// </summary>
			public void ForEachNode(PathAction action) {
				DoWithReadLock(delegate { _dataModel.ReadAccess.ForEachNode(action); });
			}
			
			public void ForEachValue(PathAction action) {
				DoWithReadLock(delegate { _dataModel.ReadAccess.ForEachValue(action); });
			}
			
			public void ForEachSubNodeAt(ElementPath path, PathAction action) {
				DoWithReadLock(delegate { _dataModel.ReadAccess.ForEachSubNodeAt(path, action); });
			}
			
			public void ForEachValueAt(ElementPath path, PathAction action) {
				DoWithReadLock(delegate { _dataModel.ReadAccess.ForEachValueAt(path, action); });
			}
			
			#endregion
			
			#region IWriteAccess members

			/// <summary>
			/// Writes go through the wrapped model's WriteAccess, so any checks or events that
			/// model performs run inside the write lock.
			/// </summary>
			public ElementPath CreateNode(ElementPath path, object tag, StorageClass storageClass) {
				return DoWithWriteLock(delegate { return _dataModel.WriteAccess.CreateNode(path, tag, storageClass); });
			}
			
			public ElementPath CreateValue(ElementPath path, object tag, StorageClass storageClass, ITypeInfo typeInfo, object constraints) {
				return DoWithWriteLock(delegate { return _dataModel.WriteAccess.CreateValue(path, tag, storageClass, typeInfo, constraints); });
			}
			
			public void Remove(ElementPath path) {
				DoWithWriteLock(delegate { _dataModel.WriteAccess.Remove(path); });
			}
			
			public void Clear() {
				DoWithWriteLock(delegate { _dataModel.WriteAccess.Clear(); });
			}
			
			public void SetValue(ElementPath path, object value) {
				DoWithWriteLock(delegate { _dataModel.WriteAccess.SetValue(path, value); });
			}

			public void SetValue(ElementPath path, object value, ValueSource source) {
				DoWithWriteLock(delegate { _dataModel.WriteAccess.SetValue(path, value, source); });
			}
			
			#endregion
			
			#region private helper functions
			
			/// <summary>
			/// The lock is obtained before the try block. If obtaining it throws, the finally block
			/// is not reached and never releases a lock that was not taken.
			/// </summary>
			private void DoWithWriteLock(FunctionRef f) {
				_lock.ObtainWriteLock(-1);
				
				try {
					f();
				}
				finally {
					_lock.ReleaseWriteLock();
				}
			}
			
			/// <summary>
			/// The delegate's result is computed before the finally block releases the lock, so the
			/// value returned was read under the lock.
			/// </summary>
			private T DoWithWriteLock<T>(FunctionRef<T> f) {
				_lock.ObtainWriteLock(-1);
				
				try {
					return f();
				}
				finally {
					_lock.ReleaseWriteLock();
				}
			}
		
			private void DoWithReadLock(FunctionRef f) {
				_lock.ObtainReadLock(-1);
				
				try {
					f();
				}
				finally {
					_lock.ReleaseReadLock();
				}
			}
			
			private T DoWithReadLock<T>(FunctionRef<T> f) {
				_lock.ObtainReadLock(-1);
				
				try {
					return f();
				}
				finally {
					_lock.ReleaseReadLock();
				}
			}
			
			#endregion
			
			#region Field Definitions
			
			private readonly IDataModel _dataModel;
			private readonly ILock _lock;
			
			#endregion
		}
	}
}
