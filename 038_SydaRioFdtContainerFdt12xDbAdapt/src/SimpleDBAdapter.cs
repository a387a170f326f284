namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
	using System;
	using System.Reflection;
	using System.Threading;
	using System.Resources;
	using System.Runtime.InteropServices;
	using OEMFDTContainer.Runtime;
	using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;

	/// <summary>
	/// interface class definition for Simple DB
	/// <P>
	/// The COM interface provides every method to create and 
	/// manage the records and the project. one implementation 
	/// class is available:
	/// </P>
	/// SimpleDBAdapter
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("A006F757-C3B7-422a-8CD3-3CF2516B978E")]
	[ProgId("OEMFDTContainer.DBAdapter")]
	public sealed class SimpleDBAdapter: IDBAdapter, IDisposable
	{
		/// <summary>
		/// The DBAdapterRoot object which is a service for the SimpleDBAdapter
		/// to manipulate the objects in the database.
		/// </summary>
		private DBAdapterRoot m_adapterRoot = null;

		private ResourceManager m_resourceManager;

		// The SimpleDBAdapter is not thread save so with this mutex all access functions
		// are synchronized.
		private Mutex m_syncMutex = new Mutex();

		/// <summary>
		/// This constructor leaves m_adapterRoot null, so Configure must run before any IDBAdapter
		/// member is called, because they all dereference it.
		/// </summary>
		public SimpleDBAdapter()
		{
			m_resourceManager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",Assembly.GetExecutingAssembly());
		}

		/// <summary>
		/// Does not take m_syncMutex, so call it before the adapter is shared between threads.
		/// </summary>
		public void Configure(DBAdapterRoot adapterRoot)
		{
			m_adapterRoot = adapterRoot;
		}
		
		public SimpleDBAdapter(DBAdapterRoot adapterRoot)
		{
			m_adapterRoot = adapterRoot;
			m_resourceManager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",Assembly.GetExecutingAssembly());
		}
		
		public void Dispose()
		{
		}

		/// <summary>
		/// Always returns a read-only helper with an empty UserInformation and takes no lock. The
		/// lookup is by project ID, not by name.
		/// </summary>
		public IProjectRecord GetOpenedProjectRecord(string projectID)
		{
			return new ProjectRecordHelper(m_adapterRoot.FindRecordByID(projectID),
				new UserInformation(),DataAccessModeEnum.DataAccessModeReadOnly);
		}

		#region IDBAdapter Members

		IDTMCatalogRecord IDBAdapter.GetDTMCatalogRecord()
		{
			try
			{
				m_syncMutex.WaitOne();
				return m_adapterRoot.DTMCatalogRecord;
			}
			finally
			{
				m_syncMutex.ReleaseMutex();
			}

		}
		/// <summary>
		/// Creates a new project record in the database.
		/// </summary>
		/// <param name="projectName"> (inout) On input the name must be set to a proper project name.
		 ///   On output this name will contain a unique
		 ///   Id for this new record. This Id is used to access the newly created record.</param>
		/// <param name="userInformation"> (in) the user credential info structure</param>
		/// <returns>A IProjectRecord interface of the new project is the project was created. Otherwise null is returned.</returns>
		IProjectRecord IDBAdapter.CreateNewProjectRecord(string projectName, OEMFDTContainer.Runtime.UserInformation userInformation)
		{
			try
			{
				m_syncMutex.WaitOne();
				// An already open name throws CreateProjectRecordException, which reaches the COM
				// caller after the finally has released the mutex.
				ProjectRecordNode projectRecordNode = 
                    m_adapterRoot.CreateNewProjectRecord(projectName, userInformation);

				if (projectRecordNode != null)
				{
                    // The creator always gets the new record in ReadWrite mode.
                    return new ProjectRecordHelper(projectRecordNode, userInformation, DataAccessModeEnum.DataAccessModeReadWrite);
                }
			}
			finally
			{
				m_syncMutex.ReleaseMutex();
			}
	
			return null;
		}

		/// <summary>
		/// Gets an existing project record from the database.
		/// </summary>
		/// <param name="projectName">(in) name of the project</param>
		/// <param name="userInformation">(in) the user credential info structure</param>
		/// <param name="dataAccessMode">(in) Specifies how to open the database.
		///  ReadOnly - means that no changes on the database will be performed, no lock is needed.
		///  ReadWrite - if the record is allready opened for ReadWrite by another
		///  user an error is reported. otherwise the ReadWrite flag is set for the
		///  project record. This guarantees, that no other user can open the
		///  database for ReadWrite, but everyone can open the database as ReadOnly
		/// </param>
		/// <param name="competitiveUser">(out) If a record is opened for ReadWrite this argument contains the 
		/// list of users that where requesting the record. null if there are 
		/// no such users</param>
		/// <returns>A IProjectRecord interface or null.</returns>
		IProjectRecord IDBAdapter.GetProjectRecord(string projectName, 
			UserInformation userInformation, DataAccessModeEnum dataAccessMode, out UserInformation[] competitiveUser)
		{
			//Initialize return value.
			competitiveUser = null;

			try
			{
				m_syncMutex.WaitOne();

				ProjectRecordNode projectRecordNode;
				// In ReadWrite mode any node already in memory under this name means someone else
				// has it. The request is refused, and that node's user list is returned instead.
				if (dataAccessMode == DataAccessModeEnum.DataAccessModeReadWrite)
				{
					// try to get it from the record table
					projectRecordNode = m_adapterRoot.GetProjectRecord(projectName);

					if (projectRecordNode != null)
					{
						competitiveUser = projectRecordNode.GetUserList();
						return null;
					}
				}
				else
				{
					// try to get it from the record table
					projectRecordNode = m_adapterRoot.GetProjectRecord(projectName);
					
					// A ReadOnly request is refused only while someone holds the record
					// exclusively, and that single holder is reported.
					if (projectRecordNode != null && projectRecordNode.ExclusiveOpenedByUser != null)
					{
						UserInformation[] userInfo = new UserInformation[1];
						userInfo[0] = projectRecordNode.ExclusiveOpenedByUser;
						competitiveUser = userInfo;
						return null;
					}
				}
				// load it from project database setup
				if (projectRecordNode == null)
				{
					try
					{
						// Reached only when no node is in memory. The load also registers the node
						// with the root, so a later ReadWrite request for the same name is
						// refused.
						projectRecordNode = m_adapterRoot.LoadProjectRecord(projectName,dataAccessMode);
					}
					catch( System.UnauthorizedAccessException )
					{
						// When the file cannot be accessed, the holder is reported as a competitor
						// whose identity is unknown.
						UserInformation[] userInfo = new UserInformation[1];
						userInfo[0] = new UserInformation();
						userInfo[0].UserName = "Unknown User";
						competitiveUser = userInfo;
						return null;
					}
				}
				// A ReadOnly request for a node that is already open without an exclusive holder
				// reuses that node.
				return new ProjectRecordHelper(projectRecordNode,userInformation, dataAccessMode);
			}
			finally
			{
				m_syncMutex.ReleaseMutex();
			}
		}

		#endregion
	}
}
