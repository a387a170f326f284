namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
	using System;
	using System.Data;
	using OEMFDTContainer.Runtime;
	using System.Resources;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;
	
	/// <summary>
	/// Provides .NET interface to DBRecordNodes. Is publicy visible by reference. Implements IDBRecord.
	/// </summary>
	[ComVisible(false)]
	public class DBRecordHelper: IDBRecord, IDisposable
	{
		
		/// <summary>
		/// Reference to the RecordNode managed by this wrapper
		/// </summary>
		private DBRecordNode m_recordNode;

		/// <summary>
		/// GUID-LockId for verification
		/// </summary>
		private System.Guid m_lockId;

		/// <summary>
		/// Events for this helper's own subscribers, fed by forwarding the node's shared events
		/// that other helpers raised.
		/// </summary>
		private DBRecordEvents m_DBRecordEvents;

		/// <summary>
		/// This member holds the resourceset for the multilanguages
		/// </summary>
		private ResourceManager m_resourcemanager;
		
		/// <summary>
		/// Creates a new instance of this class
		/// </summary>
		/// <param name="recordNode"> The ProjectFileNode managed by this wrapper</param>
		public DBRecordHelper(DBRecordNode recordNode)
		{
			if (recordNode == null)
			{
				throw new ArgumentNullException("recordNode");
			}

			m_recordNode = recordNode;
			// These subscriptions keep the helper reachable for as long as the node is, so Dispose
			// must remove them.
			m_recordNode.Events.DataChanged += new DBRecordEvents.DataChangedEventHandler(RecordDataChangedEventHandler);
			m_recordNode.Events.Locked += new DBRecordEvents.LockEventHandler(RecordLockedEventHandler);
			m_recordNode.Events.Unlocked += new DBRecordEvents.LockEventHandler(RecordUnlockedEventHandler);

			//Set LockId to initial value
			m_lockId = Guid.Empty;
			m_DBRecordEvents = new DBRecordEvents();

			//Get a reference to the resource manager
			m_resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",
				Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Dispose(false) does nothing, so neither the lock nor the subscriptions are released
		/// here.
		/// </summary>
		~DBRecordHelper()
		{
			Dispose(false);
		}

		/// <summary>
		/// Gets/Sets the Lockid of the wrapped RecordNode
		/// </summary>
		public Guid LockId
		{
			get
			{
				return m_lockId;
			}

			set
			{
				m_lockId = value;
			}
		}

		/// <summary>
		/// Gets/Sets the wrapped RecordNode
		/// </summary>
		public DBRecordNode RecordNode
		{
			get
			{
				return m_recordNode;
			}
			set
			{
				m_recordNode = value;
			}
		}

		/// <summary>
		/// Gets/Sets the ResourceManager of the wrapped RecordNode
		/// </summary>
		public ResourceManager DBRecordResourceManager
		{
			get
			{
				return m_resourcemanager;
			}
			set
			{
				m_resourcemanager = value;
			}
		}
		
		/// <summary>
		/// Triggers data changed event in recordNode.
		/// </summary>
		/// <param name="changedData"> Holds the changed data.</param>
		/// <param name="changeInfo"> Holds description of changes.</param>
		void IDBRecord.TriggerDataChangedEvent(string changedData, string changeInfo)
		{
			// Pass the data changed event on to the node
			if (m_recordNode != null)
			{
				m_recordNode.OnDataChanged(this,changedData,changeInfo);
			}
		}

		/// <summary>
		/// Acquire a write lock for the associated record node.
		/// </summary>
		/// <param name="userInformation"></param>
		/// <param name="lockedByUser"></param>
		/// <returns></returns>
		public virtual bool Lock(UserInformation userInformation,out UserInformation lockedByUser)
		{
			lockedByUser = null;

			try
			{
				if (m_recordNode != null)
				{
					try
					{
						// as only the first will acquire the lock this one will throw the exception
						m_recordNode.AcquireWriteLock(this, userInformation,out lockedByUser, out m_lockId);
					}
					catch
					{
						return false;
					}
				
					// True when the call succeeded and no holder was reported. False when someone else
					// holds the lock, the call failed or there is no node.
					if (lockedByUser == null)
					{
						return true;
					}
				}
					
				return false;
			}
			catch(System.Exception e)
			{
				throw (new LockRecordException(m_resourcemanager.GetString("LockRecordError"), e));
			}
		}
		
		/// <summary>
		/// Release a write lock for the associated record node.
		/// </summary>
		void IDBRecord.Unlock()
		{
			if (m_recordNode != null)
			{
				try
				{
					m_recordNode.ReleaseWriteLock(this,m_lockId);
					// Cleared only after a successful release. On failure the old id is kept and
					// the exception is swallowed.
					m_lockId = Guid.Empty;
				}
				catch{;}
			}
		}

		/// <summary>
		/// Returns a reference to the global events
		/// </summary>
		DBRecordEvents IDBRecord.Events
		{
			get
			{
				return m_DBRecordEvents;
			}
		}

		/// <summary>
		/// check if the record node was locked
		/// </summary>
		bool IDBRecord.IsLocked 
		{
			get 
			{	if (m_recordNode.LockId.Equals(System.Guid.Empty))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
		public void Dispose()
		{
			Dispose(true);
		}
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unlock if write lock is held
				if (m_lockId != Guid.Empty)
				{
					((IDBRecord) this).Unlock();
				}

				// remove yourself from the record node
				m_recordNode.Events.DataChanged -= new DBRecordEvents.DataChangedEventHandler(RecordDataChangedEventHandler);
				// A fresh delegate removes the earlier subscription because delegates compare
				// equal by target and method.
				m_recordNode.Events.Locked -= new DBRecordEvents.LockEventHandler(RecordLockedEventHandler);
				m_recordNode.Events.Unlocked -= new DBRecordEvents.LockEventHandler(RecordUnlockedEventHandler);
			}
		}

		/// <summary>
		/// The node raises events with the acting helper as sender. Forwarding only other senders
		/// keeps a helper from hearing its own changes.
		/// </summary>
		protected void RecordLockedEventHandler(object sender, UserInformation userInfo)
		{
			// Do not call event handler if the event is triggered by this instance
			if (this != sender)
			{
				m_DBRecordEvents.OnLocked(sender,userInfo);
			}
		}
		protected void RecordUnlockedEventHandler(object sender, UserInformation userInfo)
		{
			// Do not call event handler if the event is triggered by this instance
			if (this != sender)
			{
				m_DBRecordEvents.OnUnlocked(sender,userInfo);
			}
		}
		//Delegate routine for the data changed event.
		protected void RecordDataChangedEventHandler(object sender, UserInformation userInfo,
			string changedData, string changeInfo)
		{
			// Do not call event handler if the event is triggered by this instance
			if (this != sender)
			{
				m_DBRecordEvents.OnDataChanged(sender,userInfo,changedData, changeInfo);
			}
		}

	}
}
