namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
	using System;
	using System.Resources;
	using System.Data;
	using System.Xml.XPath;
	using System.Xml.Xsl;
	using System.Xml.Schema;
	using OEMFDTContainer.Runtime;
	using System.Security.Permissions;
	using System.Threading;
	using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;

	/// <summary>
	/// Project node, General info for a project, Cache info, DTM files, Protocols
	/// Project info.
	/// Inherits from DBNode which provides the path to the file.
	/// </summary>
	internal class DBProjectNode: DBRecordNode, IDisposable
	{
		/// <summary>
		/// Mutual access to thiis instance for locking and unlocking purposes
		/// </summary>
		protected Mutex m_lockAccessMutex;

		/// <summary>
		/// The parent dataset of this class
		/// </summary>
		protected DataSet m_parent;


		#region constructor

		/// <summary>
		/// Constructor of the class that will be called by the child objects.
		/// <br>Creates the dataset (xml document) and sets the path to the specified file. It does not load
		/// the schema (xml) of the dataset or the data.
		/// </br>
		/// </summary>
		/// <param name="rb">The DataRowBuilder, will be given to the parent constructor</param>
		/// <param name="saveFunction">The delegate to be assigned to the saveFunction of the parent class</param>
		/// <param name="filePath">The whole filepath of the xml data file</param>
		/// <param name="passThrough">The PassThroughMode passed to DBRecordNode</param>
		/// <param name="externalMode">The file compatibility mode</param>
		public DBProjectNode(DataRowBuilder rb, SaveDelegate saveFunction, string projectID,
			bool passThrough, bool externalMode): base(rb, saveFunction, projectID, passThrough, externalMode)
		{
			// One mutex per node, so locking one project never blocks another.
			m_lockAccessMutex = new Mutex();
		}
			
		#endregion
	
		#region functions of DBNode
		
	
		/// <summary>
		/// lock the DBProjectNode instance, to protect need it for opened dtm's
		/// </summary>
		public override void AcquireWriteLock(DBRecordHelper recordHelper, UserInformation userInformation, 
            out UserInformation lockedByUser, out Guid lockId)
		{
			// Pass information about who is trying to acquire the lock anyway.
            // At least useful for feedbackje.
            lockedByUser =  null;

			// A held lock fails with WriteLocksHeldException and reports the current holder
			// through lockedByUser.
			try
			{
				// block this instance
				m_lockAccessMutex.WaitOne();

				// Check if record is already locked
				if(this.LockId != Guid.Empty)
				{
					string message = DBRecordNodeResourceManager.GetString("WriteLockHeld");
					
					// Set before throwing so the caller can still see who holds the lock when the
					// call fails.
					lockedByUser =  CurrentUserInformation;
					
					throw (new WriteLocksHeldException(message));
				}

				// A fresh Guid per acquisition, and ReleaseWriteLock accepts only this value.
				lockId = Guid.NewGuid();
				this.LockId = lockId;
				CurrentUserInformation = userInformation;
				// Raised while the mutex is held, so handlers run before other lock calls on this
				// node can proceed.
				DBRecordEvents.OnLocked(recordHelper,this.CurrentUserInformation);
			}
			catch(System.Exception e)
			{
				// Any failure hands back Guid.Empty. The node's lock is cleared unless the failure
				// was another user's lock, which must survive.
				lockId = Guid.Empty;
				// keep a lock that is held by another user
				if (!(e is WriteLocksHeldException))
				{
					this.LockId = lockId;
				}
                // Not used anyway. Just re-throw if you want to catch this error.
  				throw (new AcquireProjectWriteLockException(DBRecordNodeResourceManager.GetString("ProjectAquireWriteLocksError"), e));
			}
			finally
			{
                try { m_lockAccessMutex.ReleaseMutex(); }catch{;}
			}
		}

		/// <summary>
		/// function will release the lock on DBProjectNode instance
		/// </summary>
		/// <param name="recordHelper"></param>
		/// <param name="lockId">lockId for verification</param>
		public override void ReleaseWriteLock(DBRecordHelper recordHelper, Guid lockId)
		{
			try
			{
				// check if record is already unlocked
				if(this.LockId == Guid.Empty)
				{
					// Releasing an unlocked node is an error, not a no-op.
					throw (new NodeNotLockedException(DBRecordNodeResourceManager.GetString("NodeNotLocked")));
				}
				
				// check if the sent LockID is the same as the stored LockId
				if(!CheckLockId(lockId))
				{
					throw (new InvalidLockIdException(DBRecordNodeResourceManager.GetString("InvalidLockID")));
				}

				// unblock this instance
				m_lockAccessMutex.WaitOne();

				// Listeners receive the holder's identity before it is cleared.
				DBRecordEvents.OnUnlocked(recordHelper,this.CurrentUserInformation);
				LockId = Guid.Empty;
				CurrentUserInformation = null;
			}
			catch(System.Exception e)
			{
				// description string resource
				throw (new ReleaseProjectWriteLockException(DBRecordNodeResourceManager.GetString("ProjectReleaseWriteLocksError"), e));
			}
			finally
			{
                try { m_lockAccessMutex.ReleaseMutex(); }catch{;}
			}
		}
		#endregion 

		#region public class methods
	
		/// <summary>
		/// Write-only, and nothing here reads m_parent.
		/// </summary>
		public DataSet Parent
		{
			set {m_parent = value;}
		}
		public UserInformation UserInfo
		{
			get {return CurrentUserInformation;}
		}
	
		public void Dispose()
		{
			if (m_lockAccessMutex != null)
			{
				m_lockAccessMutex.Close();
			}
		}
		#endregion


	}
}
