namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
	using System;
	using System.IO;
	using System.Data;
	using System.Collections;
	using System.Resources;
	using System.Reflection;
	using OEMFDTContainer.Runtime;
	using System.Threading;
	using System.Runtime.InteropServices;
	using SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks;

	/// <summary>
	/// Central data repository of the database adapter
	/// <P>
	/// This class manages the backup and restore of all database entries. It
	/// contains references to project records and the dtm catalog record.
	/// PassThroughMode and ExternalMode are stored here as options to all
	/// the connected records.
	/// </P>
	/// </summary>
	/// <remarks>
	/// The DBAdapterRoot allows to reconfigure and re-initialize the database
	/// while there are opened Projects. Now PassThroughMode, ExternalMode
	/// activated and the DTMCatalog path can be changed.
	/// </remarks>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("97CD2394-492B-43c8-A6D3-261F11859D91")]
	[ProgId("OEMFDTContainer.DBAdapterRoot")]
	public sealed class DBAdapterRoot: IDisposable
	{
		/// <summary>
		/// This member refers to the root node of the DTM Catalog 
		/// </summary>
		private DTMCatalogueNode m_DTMCatalogue;
		
		/// <summary>
		/// PassThroughMode will be used when opening DTMs
		/// <P>
		/// In PassThroughMode the database will not open DTMs, only
		/// it only returns the filepath of the DTM to the Session to
		/// define how the ProtocolSet may be find.
		/// </P>
		/// </summary>	
		private bool m_passThroughMode = true;

		/// <summary>
		/// Specifies compatibility mode with files written in external mode.
		/// </summary>
		private bool m_externalMode;
		
		/// <summary>
		/// Open ProjectRecordNode instances. Every add, remove and enumeration goes through
		/// m_projectArrayMutex.
		/// </summary>
		private ArrayList m_projectRecords;

		/// <summary>
		/// Path and name of the DTMCatalog
		/// </summary>
		private string m_catalogueLocation;

		/// <summary>
		/// This member holds the resourceset for the multilanguages
		/// </summary>
		private ResourceManager resourcemanager;

		/// <summary>
		/// Mutual access to save routine
		/// </summary>
		private Mutex m_saveAccessMutex;

		/// <summary>
		/// mutual access to the array list of projects
		/// </summary>
		private Mutex m_projectArrayMutex;

		/// <summary>
		/// constructur of the DBAdapterRoot object
		/// </summary>
		public DBAdapterRoot()
		{
			m_projectRecords = new ArrayList();

			// Stays empty if the setting cannot be read, and an empty value leaves pass-through
			// off.
			string passThroughStr = string.Empty;

			// read out the external and passthrough switches
			try
			{
				passThroughStr = DLLSettings.ReadSetting("//configuration/appSettings/settings/add[@key='PassThroughMode']",
					"false");
			}
			catch 
			{
			}
				
			// Only the exact lowercase "true" enables it. "True" or "1" leave it off.
			m_passThroughMode = (passThroughStr == "true") ? true : false;

			// Get the DTM Catalog file path name.  
            // The default path to the DTMCatalog is the current directory.
            string dtmCatalogPath = ".\\DTMCatalog"; // Default
            // If the read fails, the relative default is kept, and it resolves against the process
            // working directory.
            try
			{
				dtmCatalogPath = DLLSettings.ReadSetting("//configuration/appSettings/settings/add[@key='DTMCatalogPath']",
                    dtmCatalogPath);
            }
            catch {}

            // The setting names a directory. For example, C:\Data gives C:\Data\DTMCatalog.xml.
            m_catalogueLocation = Path.Combine(dtmCatalogPath, "DTMCatalog.xml");

			string externalModeStr = string.Empty;
			try
			{
				externalModeStr = DLLSettings.ReadSetting("//configuration/appSettings/settings/add[@key='ExternalDataFiles']",
					"false");
			}
			catch 
			{}

			m_externalMode = false;
			if (externalModeStr == "true")
			{
				m_externalMode = true;
 			}

			//Get a reference to the resource manager
			resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",
				Assembly.GetExecutingAssembly());

			// Built after the modes are settled, because the catalogue receives them.
			m_DTMCatalogue = new DTMCatalogueNode(m_catalogueLocation, m_passThroughMode, m_externalMode);
			m_saveAccessMutex = new Mutex();
			m_projectArrayMutex = new Mutex();
		}

		/// <summary>
		/// constructur of the DBAdapterRoot object
		/// </summary>
		public DBAdapterRoot(bool passThroughMode, bool externalFiles, string dtmCatalogPath)
		{
			// Takes the modes as given and does not read the configuration file.
			m_passThroughMode = passThroughMode;
			m_externalMode = externalFiles;
			// dtmCatalogPath is a directory, and the file name is appended to it.
			m_catalogueLocation = Path.Combine(dtmCatalogPath, "DTMCatalog.xml");
			m_projectRecords = new ArrayList();

			//Get a reference to the resource manager
			resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",
				Assembly.GetExecutingAssembly());

			m_DTMCatalogue = new DTMCatalogueNode(m_catalogueLocation, m_passThroughMode, m_externalMode);
			m_saveAccessMutex = new Mutex();
			m_projectArrayMutex = new Mutex();
		}

	
		/// <summary>
		/// Returns a project record.
		/// </summary>
		/// <param name="projectName"></param>
		/// <returns></returns>
		/// <exception cref="ProjectRecordNotFoundException">Thrown when the specified project record is not found.</exception>
		/// <remarks>
        /// NOTE: This method is only used by the SimpleDBAdapter, not the DBAdapter.
        /// The project node is not locked when this is called - do not use this
        /// method if you want a write lock.
		/// </remarks>
		[ComVisible(false)]
		public ProjectRecordNode GetProjectRecord(string projectName)
		{
			// Returns null when no open record has this name. Only unexpected errors become
			// ProjectRecordNotFoundException.
			try
			{
				// first check if Record is already load
			    return FindRecordByName(projectName);
			}

			//Unexpected exception
			catch(System.Exception e)
			{
				throw (new ProjectRecordNotFoundException(resourcemanager.GetString("GetProjectError"), e));
			}
		}

		/// <summary>
		/// Reads an existing file and registers a node for it. Duplicates are not rejected here, so
		/// callers first check that no node with this name is open.
		/// </summary>
		internal ProjectRecordNode LoadProjectRecord(string projectName, DataAccessModeEnum dataAccessMode)
		{
			try
			{
				// now try ot load it from file

				ProjectRecordNode newNode;
				// Project files are only opene for dataAccessMode = readWrite or exclusive.
				FileInfo info = new FileInfo(projectName);
				// A missing file throws inside the try, and the general catch wraps it once more
				// as ProjectRecordNotFoundException with the first as inner.
				if (info.Exists)
				{
					newNode = new ProjectRecordNode(projectName, m_passThroughMode, m_externalMode, this,dataAccessMode);
					// The node is built before the list mutex is taken, so reading the file does
					// not hold up lookups.
					m_projectArrayMutex.WaitOne();
					m_projectRecords.Add(newNode);
					try{ m_projectArrayMutex.ReleaseMutex();}catch{;}
				}
				else
				{
					throw (new ProjectRecordNotFoundException(resourcemanager.GetString("RecordNotFound")));
				}
				return newNode;
			}
			catch( System.UnauthorizedAccessException )
			{
				// Rethrown unwrapped so that SimpleDBAdapter can report the file as held by an
				// unknown user.
				throw;
			}
			catch(System.Exception e)
			{
				throw (new ProjectRecordNotFoundException(resourcemanager.GetString("GetProjectError"), e));
			}
		}

		/// <summary>
		/// The project name is the file path.
		/// </summary>
		internal ProjectRecordNode CreateNewProjectRecord(string projectName, UserInformation userInformation)
		{
			try
			{
				// first check if Record is already created
				ProjectRecordNode newRecord = FindRecordByName(projectName);

				if (newRecord != null)
				{
					// Caught below, so callers see CreateProjectRecordException with
					// ProjectExistsException as the inner exception.
					throw (new ProjectExistsException(resourcemanager.GetString("ProjectExistsError")));
				}
				// We do the same thing as we would do if the file did not exist.
				FileInfo info = new FileInfo(projectName);
				// Creates any missing parent directories and does nothing when they already exist.
				info.Directory.Create();

				// This is a new file, we need read write access
				newRecord = new ProjectRecordNode(projectName, m_passThroughMode, m_externalMode, this,DataAccessModeEnum.DataAccessModeReadWrite);

				m_projectArrayMutex.WaitOne();
				m_projectRecords.Add(newRecord);
                try { m_projectArrayMutex.ReleaseMutex(); }catch{;}
				
				return newRecord;
			}

			//Unexpected exception
			catch(System.Exception e)
			{
				throw (new CreateProjectRecordException(resourcemanager.GetString("CreateProjectError"), e));
			}
		}
		internal IDTMCatalogRecord DTMCatalogRecord
		{
			get
			{
				// Only the first catalogue row is exposed. An empty table makes Rows[0] throw
				// rather than yield null.
				DBRecordNode recordNode = (DBRecordNode)m_DTMCatalogue.DTMCatalogueTable.Rows[0];

				if (recordNode != null)
				{
					return new DTMCatalogueRecordHelper(recordNode,m_DTMCatalogue.Location);
				}

				return null;
			}

		}
		
		
		/// <summary>
		/// This routine initiates to save the whole project record
		/// </summary>
		public void SaveProject(string projectId)
		{
			// Any failure, including an unknown ID, reaches the caller as FlushDataException.
			try
			{
				ProjectRecordNode record =  FindRecordByID(projectId);

				// if the record is not found, throw an exception
				if (record == null)
				{
					throw (new ProjectRecordNotFoundException(resourcemanager.GetString("RecordNotFound")));
				}

				// all bad checks are made, now save the Records to their location.
				record.SaveXML();
			}
			catch(System.Exception e)
			{
				throw (new FlushDataException(resourcemanager.GetString("FlushDataException"), e));
			}
		}

		/// <summary>
		/// This routine initiates to save the whole project record under a different name
		/// </summary>
		/// <param name="projectName">the new Project name. If this name defines a path, this path must exist.</param>
		public void SaveProjectAs(string projectId, string projectName)
		{
			//Check whether or not we are in external or pass thru mode
			if(m_externalMode)
				throw new InvalidOperationException(resourcemanager.GetString("SaveAsNotAllowedInExternalMode"));

			// Both mode checks run before the try, so they surface as InvalidOperationException
			// rather than FlushDataException.
			if(m_passThroughMode)
				throw new InvalidOperationException(resourcemanager.GetString("SaveAsNotAllowedInPassThroughMode"));

			try
			{
				ProjectRecordNode record =  FindRecordByID(projectId);

				// if the record is not found, throw an exception
				if (record == null)
				{
					throw (new ProjectRecordNotFoundException(resourcemanager.GetString("RecordNotFound")));
				}

				// all bad checks are made, now save the Records to their location.
				record.SaveXMLAs(projectName);
			}
			catch(System.Exception e)
			{
				throw (new FlushDataException(resourcemanager.GetString("FlushDataException"), e));
			}
		}

		/// <summary>
		/// Only drops the node from the list and does not dispose it.
		/// </summary>
		internal void RemoveNodeFromArray(ProjectRecordNode node)
		{
			m_projectArrayMutex.WaitOne();
			m_projectRecords.Remove(node);
			try{ m_projectArrayMutex.ReleaseMutex();}catch{;}
		}
		
		/// <summary>
		/// Returns null when no open record has this ID. The comparison is ordinal and
		/// case-sensitive.
		/// </summary>
		internal ProjectRecordNode FindRecordByID(string projectId)
		{
			// We only need the mutex for enumerating the collection here.
			// Since the node protects itself from multiple access, 
			// we can safely return the node after we released the mutex.
			m_projectArrayMutex.WaitOne();
			bool found = false;
			ProjectRecordNode node = null;
			foreach (ProjectRecordNode currentNode in m_projectRecords)
			{
				if (currentNode.ProjectID == projectId)
				{
					found = true;
					node = currentNode;
					break;
				}
			}
			try{ m_projectArrayMutex.ReleaseMutex();}catch{;}
			if (!found) node = null;

			return node;
		}

		/// <summary>
		/// Names must match exactly, so the same file reached through a differently written path
		/// counts as a different project.
		/// </summary>
		internal ProjectRecordNode FindRecordByName(string projectName)
		{
			// We only need the mutex for enumerating the collection here.
			// Since the node protects itself from multiple access, 
			// we can safely return the node after we released the mutex.
			m_projectArrayMutex.WaitOne();
			bool found = false;
			ProjectRecordNode node = null;
			foreach (ProjectRecordNode currentNode in m_projectRecords)
			{
				if (currentNode.ProjectName == projectName)
				{
					found = true;
					node = currentNode;
					break;
				}

			}
			try{ m_projectArrayMutex.ReleaseMutex();}catch{;}

			if (!found) node = null;

			return node;
		}
		/// <summary>
		/// Open project nodes in the list are not disposed here.
		/// </summary>
		public void Dispose()
		{
			if (m_DTMCatalogue != null)
			{
				m_DTMCatalogue.Dispose();
			}

			if (m_saveAccessMutex != null)
			{
				m_saveAccessMutex.Close();
			}
		}
	}
}
