/*
 * Stores FDT container projects in a SQL Server Compact file through a LINQ to SQL context, and
 * moves project, DTM, DTM instance data and topology records between that file and the runtime's
 * in-memory tables. A caller constructs it with a path and access mode, may write a fresh file
 * from the embedded template with CreateNewProjectFile, then calls OpenConnection before
 * CreateProject, LoadProject, LoadAllProjectData, SaveProject or DeleteProject, and ends with
 * CloseConnection or Dispose. Large payloads live as ordered chunk rows in the BinaryData and
 * XmlData tables, keyed by a Guid and an Index. The Guid is the project Guid, the DTM Guid, or a
 * DataIndex owned by an instance data row or topology node. Save and delete helpers only queue
 * changes; SaveProject and DeleteProject submit them in one SubmitChanges call.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SydaRio.FdtContainer.DbAdapter.Database.DataCache;
using SydaRio.FdtContainer.DbAdapter.Exceptions;
using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
    /// <summary>
    /// Holds one connection and one data context at a time; the two caches exist only during a load
    /// call and are null otherwise.
    /// </summary>
    internal class DataManager : IDataManager, IDisposable
    {
        /// <summary>
        /// Created by OpenConnection; CloseConnection closes it through the context but leaves the
        /// field set, so DisposeResource is what finally disposes it.
        /// </summary>
        private SqlCeConnection _connection;
        /// <summary>
        /// Null until OpenConnection succeeds and again after CloseConnection or DisposeResource;
        /// the Projects getter uses this to detect the closed state.
        /// </summary>
        private ProjectDatabase _projectDatabase;
        /// <summary>
        /// Lock object for all context work; a C# lock is re-entrant on the same thread, so helpers
        /// that lock again while a public method holds it do not block.
        /// </summary>
        private readonly object _dbLock;
        /// <summary>
        /// Snapshot of every BinaryData row, set at the start of LoadProject and LoadAllProjectData
        /// and reset to null in their finally blocks; while set, LoadBinaryData reads from it
        /// instead of querying.
        /// </summary>
        private BinaryDataCache _binaryDataCache;
        /// <summary>
        /// Snapshot of every XmlData row with the same lifetime as _binaryDataCache; LoadXmlData
        /// reads only from this cache.
        /// </summary>
        private XmlDataCache _xmlDataCache;

        /// <summary>
        /// Only records the path and mode; no file or connection is touched until
        /// CreateNewProjectFile or OpenConnection is called.
        /// </summary>
        public DataManager(string projectFileName, DataAccessModeEnum accessMode)
        {
            ProjectFileName = projectFileName;
            AccessMode = accessMode;
            _dbLock = new object();
        }

        ~DataManager()
        {
            // Runs only when Dispose was not called, because Dispose suppresses finalization.
            DisposeResource();
        }

        #region public

        public DataAccessModeEnum AccessMode { get; private set; }
        public string ProjectFileName { get; private set; }
        /// <summary>
        /// Returns null while no connection is open. The query is deferred, so it runs against the
        /// database when the caller enumerates it, and each project is mapped to a ProjectIdentity
        /// of name and Guid.
        /// </summary>
        public IEnumerable<ProjectIdentity> Projects
        {
            get
            {
                if (_projectDatabase == null)
                    return null;

                lock (_dbLock)
                {
                    return from p in _projectDatabase.Projects select new ProjectIdentity(p.ProjectName, p.ProjectId);
                }
            }
        }

        public void CreateNewProjectFile()
        {
            // Create directory first.
            var fileInfo = new FileInfo(ProjectFileName);
            // DirectoryInfo.Create builds the whole missing directory chain and does nothing if it
            // already exists, so File.Create below has a parent directory.
            fileInfo.Directory.Create();

            // Get the database file data which is embedded as a resource.
            Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SydaRio.FdtContainer.DbAdapter.Database.Database.sdf");

            // A null stream means the assembly has no manifest resource with that exact name.
            if (resourceStream == null)
                throw new CreateProjectRecordException(DbAdapterResource.CreateProjectRecordExceptionCannotLoadDatabaseFileFromAssembly);

            // The whole template is read into memory with a single Read call; if that call returns
            // fewer bytes than the stream length, the method stops instead of writing a truncated
            // database.
            var databaseFileContents = new byte[resourceStream.Length];
            int dataLength = resourceStream.Read(databaseFileContents, 0, (int) resourceStream.Length);
            if (dataLength != resourceStream.Length)
                throw new CreateProjectRecordException(DbAdapterResource.CreateProjectRecordExceptionLoadedDataLengthDoesNotMatchActualValue);

            // Create the database file by writing the file data to it.
            try
            {
                // File.Create overwrites an existing file at this path, so calling this on an
                // existing project replaces it with the empty template.
                using (FileStream fileStream = File.Create(ProjectFileName))
                {
                    fileStream.Write(databaseFileContents, 0, dataLength);
                }
            }
            catch (Exception)
            {
                // Any I/O failure, such as access denied or a bad path, is reported as the same
                // CreateProjectRecordException.
                throw new CreateProjectRecordException(DbAdapterResource.CreateProjectRecordExceptionCreateNewProjectFileFailed);
            }
        }

        /// <summary>
        /// Returns true with _projectDatabase ready, or false when the file cannot be opened, for
        /// example if it is missing, locked or not a valid database; only a failure to construct
        /// the connection throws.
        /// </summary>
        public bool OpenConnection()
        {
            string fileMode;
            // Maps the access mode to a SQL Server Compact File Mode value; any unlisted mode
            // falls back to Read Write.
            switch (AccessMode)
            {
                case DataAccessModeEnum.DataAccessModeReadWrite:
                    fileMode = "Read Write";
                    break;
                case DataAccessModeEnum.DataAccessModeReadOnly:
                    fileMode = "Read Only";
                    break;
                case DataAccessModeEnum.DataAccessModeReadMultiple:
                    fileMode = "Shared Read";
                    break;
                default:
                    fileMode = "Read Write";
                    break;
            }
            // Builds a connection string such as Data Source='C:\p.sdf';File Mode='Shared
            // Read';Encrypt=FALSE;LCID=1033, using the invariant culture so the text does not
            // depend on the machine's locale.
            var sb = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "Data Source='{0}';File Mode='{1}';Encrypt=FALSE;LCID=1033", ProjectFileName, fileMode));

            // Only read-only mode gets an explicit temp directory, resolved and created by
            // GetAbsolutePath under the public folder.
            if (AccessMode == DataAccessModeEnum.DataAccessModeReadOnly)
                sb.Append(string.Format(CultureInfo.InvariantCulture, ";Temp File Directory='{0}'", GetAbsolutePath("Fdt2TestFrame", "Temp")));

            try
            {
                _connection = new SqlCeConnection(sb.ToString());
            }
            catch (SqlCeException e)
            {
                // A SqlCeException thrown while constructing the connection is reported as a
                // missing SQL Server Compact installation, with the original exception kept as the
                // inner one.
                throw new SqlCeNotInstalledException(DbAdapterResource.EnsureSqlCeInstalled, e);
            }

            try
            {
                _connection.Open();
            }
            catch (SqlCeException)
            {
                // A failed Open disposes the connection and clears the field, so no half-open
                // connection is left for CloseConnection or Dispose.
                _connection.Dispose();
                _connection = null;

                return false;
            }

            lock (_dbLock)
            {
                // The context wraps the already open connection, and every other member reaches
                // the database through it.
                _projectDatabase = new ProjectDatabase(_connection);
            }

            return true;
        }

        public void CreateProject(ProjectIdentity projectIdentity)
        {
            lock (_dbLock)
            {
                // Rejects the new project if either its name or its Guid already exists; matching
                // on one of them is enough.
                if (_projectDatabase.Projects.Any(p => p.ProjectName == projectIdentity.Name || p.ProjectId == projectIdentity.Id))
                    throw new ArgumentException(DbAdapterResource.ProjectAlreadyExists, "projectIdentity");

                var proj = new Project
                               {
                                   ProjectId = projectIdentity.Id,
                                   ProjectName = projectIdentity.Name
                               };

                _projectDatabase.Projects.InsertOnSubmit(proj);
                // Submitted at once, unlike the save helpers, so the project row exists before
                // SaveProject looks it up.
                _projectDatabase.SubmitChanges();
            }
        }

        /// <summary>
        /// Fills the runtime record from the database in this order: project data, DTMs with their
        /// instance data, then topology nodes. Throws if the project Guid is not stored.
        /// </summary>
        public void LoadProject(IProjectRecord2 projectRecord2, bool loadForSaveAs)
        {
            try
            {
                lock (_dbLock)
                {
                    // Both whole tables are read once so that every LoadBinaryData and LoadXmlData
                    // call during this load is answered from memory instead of by one query per
                    // id.
                    _binaryDataCache = new BinaryDataCache(_projectDatabase.BinaryData.ToArray());
                    _xmlDataCache = new XmlDataCache(_projectDatabase.XmlData.ToArray());

                    // Throws InvalidOperationException from First if no project has this Guid, and
                    // FormatException if the id is not a Guid string.
                    Project project = GetProjectByProjectId(projectRecord2.ProjectID);
                    LoadProjectData(projectRecord2 as ProjectRecord2);
                    LoadDtms(project.Id, projectRecord2.DTMTable, loadForSaveAs);
                    LoadTopologyNodes(project.Id, projectRecord2.TopologyTable);
                }
            }
            finally
            {
                // Clearing the caches means later calls, such as the lazy instance data readers
                // set up during the load, query the database and see data saved after this load.
                _binaryDataCache = null;
                _xmlDataCache = null;
            }
        }

        /// <summary>
        /// For every DTM in the record's table that already exists in the database, asks each of
        /// its instance data records to load its data for a save-as; the caches are set for the
        /// duration of the call.
        /// </summary>
        public void LoadAllProjectData(IProjectRecord2 projectRecord2)
        {
            try
            {
                lock (_dbLock)
                {
                    _binaryDataCache = new BinaryDataCache(_projectDatabase.BinaryData.ToArray());
                    _xmlDataCache = new XmlDataCache(_projectDatabase.XmlData.ToArray());

                    Project project = GetProjectByProjectId(projectRecord2.ProjectID);
                    LoadAllDtmData(project.Id, projectRecord2.DTMTable);
                }
            }
            finally
            {
                _binaryDataCache = null;
                _xmlDataCache = null;
            }
        }

        /// <summary>
        /// Queues all changes for project data, then DTMs, then topology nodes, and writes them in
        /// a single SubmitChanges. With saveAs set, existing rows are not looked up, so the helpers
        /// insert fresh rows for everything.
        /// </summary>
        public void SaveProject(IProjectRecord2 projectRecord2, bool saveAs)
        {
            lock (_dbLock)
            {
                Project project = GetProjectByProjectId(projectRecord2.ProjectID);
                SaveProjectData(project.Id, projectRecord2, saveAs);
                SaveDtms(project.Id, projectRecord2.DTMTable, saveAs);
                SaveTopologyNodes(project.Id, projectRecord2.TopologyTable, saveAs);

                // Until this call, queries in the helpers see only what is already in the
                // database, not the inserts and deletes queued before them.
                _projectDatabase.SubmitChanges();
            }
        }

        /// <summary>
        /// Removal is queued child rows first: DTMs with their instance data and chunks, then
        /// topology nodes with their chunks, then the project's own chunks, and finally the project
        /// row, all written by one SubmitChanges.
        /// </summary>
        public void DeleteProject(ProjectIdentity projectIdentity)
        {
            lock (_dbLock)
            {
                Project project = GetProjectByProjectId(projectIdentity.Id.ToString());

                RemoveDtms(project);
                RemoveTopologyNodes(project);
                RemoveProjectData(project);
                _projectDatabase.Projects.DeleteOnSubmit(project);
                _projectDatabase.SubmitChanges();
            }
        }

        public void CloseConnection()
        {
            lock (_dbLock)
            {
                if (_projectDatabase != null)
                {
                    // Closes the connection the context was built on, which is the same object
                    // held in _connection; the field itself is left for DisposeResource.
                    _projectDatabase.Connection.Close();
                    _projectDatabase.Dispose();
                    _projectDatabase = null;
                }
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            DisposeResource();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Safe to call more than once because each field is nulled after disposal; it does not
        /// take _dbLock.
        /// </summary>
        protected void DisposeResource()
        {
            if (_projectDatabase != null)
            {
                _projectDatabase.Dispose();
                _projectDatabase = null;
            }
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        #endregion

        #region private

        #region static methods

        /// <summary>
        /// Copies the next chunk of at most DatabaseConstants.BinaryDataColumnMaxLength bytes
        /// starting at indexInSourceArray and returns the index after it. With a limit of 8000 and
        /// 20000 bytes, calls from 0, 8000 and 16000 return 8000, 16000 and 20000, the last chunk
        /// holding 4000 bytes; a call at 20000 sets newData to null and returns 20000 unchanged.
        /// </summary>
        private static int GetBinaryDataSegment(byte[] data, int indexInSourceArray, out byte[] newData)
        {
            int remaining = data.Length - indexInSourceArray;
            if (remaining <= 0)
            {
                newData = null;
                return indexInSourceArray;
            }

            // Data segment limit = 8K = 8000B
            remaining = remaining > DatabaseConstants.BinaryDataColumnMaxLength ? DatabaseConstants.BinaryDataColumnMaxLength : remaining;
            newData = new byte[remaining];
            Array.Copy(data, indexInSourceArray, newData, 0, remaining);
            indexInSourceArray += remaining;

            return indexInSourceArray;
        }

        /// <summary>
        /// Same as GetBinaryDataSegment but for strings, and the limit counts characters, not
        /// bytes. With a limit of 4000 and a 9000-character string, the chunks are 4000, 4000 and
        /// 1000 characters, and the returned indexes are 4000, 8000 and 9000.
        /// </summary>
        private static int GetStringDataSegment(string data, int indexInSource, out string newData)
        {
            int remaining = data.Length - indexInSource;
            if (remaining <= 0)
            {
                newData = null;
                return indexInSource;
            }

            // Data segment limit = 4K = 4000B
            remaining = remaining > DatabaseConstants.XmlDataColumnMaxLength ? DatabaseConstants.XmlDataColumnMaxLength : remaining;
            newData = data.Substring(indexInSource, remaining);
            indexInSource += remaining;

            return indexInSource;
        }

        /// <summary>
        /// Gets an absolute path for a given path relative to the vendor installation path.
        /// </summary>
        /// <param name="applicationName">
        /// The application name, required to create a path under the vendor directory.
        /// </param>
        /// <param name="path">
        /// A path relative to the installation path.  Ignores "./", ".\", '/', and '\' characters.
        /// </param>
        /// <returns>
        /// An absolute path combining the all users directory, installation path and the specified path.
        /// </returns>
        private static string GetAbsolutePath(string applicationName, string path)
        {
            // Check and remove any incorrect prefix
            if (path.StartsWith(@".\", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith(@"./", StringComparison.OrdinalIgnoreCase))
            {
                // Only one prefix is removed, so ".\Temp" and "/Temp" both become "Temp", but a
                // doubled separator keeps one separator.
                path = path.Substring(2); // Remove .\ or ./
            }
            else if (path.StartsWith(@"\", StringComparison.OrdinalIgnoreCase) ||
                     path.StartsWith(@"/", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(1); // Remove \ or /
            }

            // Obtain the path to the installation directory below the vendor directory.
            string installationPath = Path.Combine(@"SydaRio", applicationName);

            // All user directory e.g. C:\Users\Public
            if (!Path.IsPathRooted(installationPath))
            {
                // .NET function can return undesirably values on Windows 7 and higher versions of the operating system.
                // Therefore, it is to calculate the value manually.
                string allUserDirectory = null;
                // On version 6 and higher the public folder sits on the drive of
                // LocalApplicationData. For example, C:\ gives
                // C:\Users\Public\SydaRio\Fdt2TestFrame\Temp.
                if (Environment.OSVersion.Version.Major >= 6)
                {
                    // Find the drive from LocalApplicationData, then construct the absolute path to the public directory. 
                    var volumeName = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
                    // GetPathRoot returns null for a null path; in that case, or on a major OS
                    // version below 6, the common application data folder is used instead.
                    if (volumeName != null)
                        allUserDirectory = Path.Combine(volumeName, Path.Combine(@"Users", "Public"));
                }
                if (allUserDirectory == null)
                    allUserDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                installationPath = Path.Combine(allUserDirectory, installationPath);
            }

            // Obtain the absolute path.
            string absolutePath = Path.Combine(installationPath, path);

            // Create the directory if it does not exist.
            if (!Directory.Exists(absolutePath))
                Directory.CreateDirectory(absolutePath);

            // The directory is created before returning, so the returned path always exists unless
            // creation threw.
            return absolutePath;
        }
        #endregion

        /// <summary>
        /// Takes the Guid as a string and returns the matching Project row; First throws
        /// InvalidOperationException when none matches.
        /// </summary>
        private Project GetProjectByProjectId(string projectId)
        {
            lock (_dbLock)
            {
                var id = new Guid(projectId);
                return _projectDatabase.Projects.First(p => p.ProjectId == id);
            }
        }

        #region save database methods

        /// <summary>
        /// Works in two passes. First, every stored DTM of this project whose id is no longer in
        /// the runtime table is queued for removal with its instance data and chunks. Then each DTM
        /// in the table is saved. The stored list is materialized before the removal loop.
        /// </summary>
        private void SaveDtms(int projectId, IDTMTable2 dtmTable2, bool saveAs)
        {
            // Delete dtms that are deleted.
            List<DTM> clonedList = CloneDtmListInProject(projectId);
            foreach (var dtm in clonedList)
            {
                if (!((DTMTable2)dtmTable2).DoesDtmIdExist(dtm.DTMId.ToString()))
                    RemoveSingleDtm(dtm);
            }

            for (int i = 0; i < dtmTable2.Count(); i++)
            {
                IDTMRecord2 dtm = dtmTable2[i];
                SaveSingleDtm(projectId, dtm, saveAs);
            }
        }

        /// <summary>
        /// With saveAs set, no stored row is looked up, so a new DTM row is always queued;
        /// otherwise the stored row for this DTM Guid and project is reused and only its FormatId
        /// is updated.
        /// </summary>
        private void SaveSingleDtm(int projectId, IDTMRecord2 dtm, bool saveAs)
        {
            lock (_dbLock)
            {
                var dtmId = new Guid(dtm.DTMID);

                Table<DTM> dataDtms = _projectDatabase.DTMs;
                List<DTM> savedDtms = saveAs
                                          ? new List<DTM>(0)
                                          : (from d in dataDtms where d.DTMId == dtmId where d.ProjectId == projectId select d).ToList();
                if (savedDtms.Count == 0)
                {
                    var newDtm = new DTM { DTMId = dtmId, FormatId = dtm.InstanceData.FormatId, ProjectId = projectId };
                    dataDtms.InsertOnSubmit(newDtm);
                }
                else
                {
                    savedDtms[0].FormatId = dtm.InstanceData.FormatId;
                }

                var dtmRecord2 = (DTMRecord2)dtm;
                // Engineering data and custom attributes are rewritten only for a save-as or a
                // dirty record; a clean record keeps its stored chunks under the DTM Guid.
                if (saveAs || dtmRecord2.IsDirty())
                {
                    byte[] engineeringData = dtmRecord2.GetEnigneeringDataForSave();
                    SaveBinaryData(dtmId, engineeringData, saveAs);
                    string customAttributes = dtmRecord2.GetCustomAttributesForSave();
                    SaveXmlData(dtmId, customAttributes, saveAs);
                }

                // Stored instance data rows whose Key the runtime record no longer has are queued
                // for deletion together with the chunks under their DataIndex; this pass runs even
                // when saveAs is set.
                var savedInstanceDatas = from data in _projectDatabase.DTMInstanceData where data.Id == dtmId select data;
                foreach (var data in savedInstanceDatas)
                {
                    if (!((global::SydaRio.FdtContainer.DbAdapter.DTMInstanceData)dtm.InstanceData).DoesInstanceDataExist(data.Key))
                    {
                        RemoveBinaryDataAndXmlData(data.DataIndex);
                        _projectDatabase.DTMInstanceData.DeleteOnSubmit(data);
                    }
                }
                SaveDtmInstanceData(dtm, saveAs);
            }
        }

        /// <summary>
        /// For each instance data record, finds or creates the row for this DTM Guid and Key,
        /// writes its chunks if needed, then points the record's reader back at the database.
        /// </summary>
        private void SaveDtmInstanceData(IDTMRecord2 dtm, bool saveAs)
        {
            lock (_dbLock)
            {
                var dtmId = new Guid(dtm.DTMID);
                IDTMInstanceData dtmInstanceData = dtm.InstanceData;

                Table<DTMInstanceData> dataInstanceData = _projectDatabase.DTMInstanceData;
                for (int i = 0; i < dtmInstanceData.Count(); i++)
                {
                    IDTMInstanceDataRecord dataRecord = dtmInstanceData[i];
                    List<DTMInstanceData> savedInstanceData = saveAs
                                                                  ? new List<DTMInstanceData>(0)
                                                                  : (from r in dataInstanceData where r.Id == dtmId where r.Key == dataRecord.Key select r).ToList();
                    Guid dataIndex;
                    if (savedInstanceData.Count == 0)
                    {
                        // A new row gets a fresh DataIndex Guid; that Guid, not the DTM Guid, keys
                        // the record's binary chunks.
                        dataIndex = Guid.NewGuid();
                        var newInstanceData = new DTMInstanceData { Id = dtmId, Key = dataRecord.Key, Descriptor = dataRecord.Descriptor, DataIndex = dataIndex };
                        dataInstanceData.InsertOnSubmit(newInstanceData);
                    }
                    else
                    {
                        // An existing row keeps its DataIndex, so its chunks are overwritten in
                        // place by SaveBinaryData.
                        savedInstanceData[0].Descriptor = dataRecord.Descriptor;
                        dataIndex = savedInstanceData[0].DataIndex;
                    }

                    var instanceDataRecord = (DTMInstanceDataRecord)dataRecord;
                    if (saveAs || instanceDataRecord.IsDirty())
                    {
                        byte[] data = instanceDataRecord.InternalReadDataToSave();
                        SaveBinaryData(dataIndex, data, saveAs);
                    }

                    // The reader looks the row up by DTM Guid and Key when called, so it finds
                    // rows inserted here only after SubmitChanges has run.
                    instanceDataRecord.InternalSetDataReader(new DtmInstanceDataReader(() => LoadDtmInstanceData(dtmId, dataRecord.Key)));
                }
            }
        }

        /// <summary>
        /// Throws InvalidOperationException if the project row is missing and ArgumentException if
        /// its Guid differs from the record's id. The check compares strings, so the record id must
        /// match Guid.ToString output, which is lowercase with hyphens.
        /// </summary>
        private void SaveProjectData(int projectId, IProjectRecord2 projectRecord2, bool saveAs)
        {
            lock (_dbLock)
            {
                List<Project> savedProject = (from p in _projectDatabase.Projects where p.Id == projectId select p).ToList();
                if (savedProject.Count == 0)
                    throw new InvalidOperationException("Must create the project first.");
                Project project = savedProject[0];

                // Ensure the project unique Id has not been changed - this should never happen.
                if (project.ProjectId.ToString() != projectRecord2.ProjectID)
                {
                    throw new ArgumentException("The project unique id changed.");
                }

                project.ProjectName = projectRecord2.ProjectName;
                // The name is always copied, but project chunks are written only for a save-as or
                // a dirty record, keyed by the project Guid itself.
                if (saveAs || ((ProjectRecord2)projectRecord2).IsDirty())
                {
                    var projectId2 = new Guid(projectRecord2.ProjectID);
                    SaveBinaryData(projectId2, projectRecord2.LoadEngineeringData(), saveAs);
                    SaveXmlData(projectId2, projectRecord2.LoadCustomAttributes(), saveAs);
                }
            }
        }

        /// <summary>
        /// Mirrors SaveDtms for topology nodes: stored nodes missing from the runtime table are
        /// queued for deletion with their chunks, which is skipped when saveAs is set, and then
        /// each node in the table is found or inserted and its chunks rewritten if needed.
        /// </summary>
        private void SaveTopologyNodes(int projectId, ITopologyTable2 topologyTable2, bool saveAs)
        {
            lock (_dbLock)
            {
                Table<Topology> dataTopologies = _projectDatabase.TopologyNodes;

                List<Topology> removedTopologies = saveAs ? new List<Topology>(0) : (from t in dataTopologies where t.ProjectId == projectId select t).ToList();
                foreach (var topology in removedTopologies)
                {
                    if (!((TopologyTable2)topologyTable2).DoesNodeIdExist(topology.NodeId.ToString()))
                    {
                        RemoveBinaryDataAndXmlData(topology.DataIndex);
                        dataTopologies.DeleteOnSubmit(topology);
                    }
                }
             
                for (int i = 0; i < topologyTable2.Count(); i++)
                {
                    ITopologyRecord2 recordToSave = topologyTable2[i];
                    var nodeId = new Guid(recordToSave.NodeID);
                    Topology savedTopology = saveAs
                                                 ? null
                                                 : (from t in dataTopologies where t.NodeId == nodeId where t.ProjectId == projectId select t).FirstOrDefault();
                    Topology actualTopology;
                    if (savedTopology == null)
                    {
                        // Each new node gets a fresh DataIndex Guid that keys both its binary and
                        // XML chunks.
                        actualTopology = new Topology { NodeId = new Guid(recordToSave.NodeID), DataIndex = Guid.NewGuid(), ProjectId = projectId };
                        dataTopologies.InsertOnSubmit(actualTopology);
                    }
                    else
                    {
                        actualTopology = savedTopology;
                    }

                    if (saveAs || ((TopologyRecord2)recordToSave).IsDirty())
                    {
                        byte[] engineeringData = recordToSave.LoadEngineeringData();
                        SaveBinaryData(actualTopology.DataIndex, engineeringData, saveAs);
                        string customAttributes = recordToSave.LoadCustomAttributes();
                        SaveXmlData(actualTopology.DataIndex, customAttributes, saveAs);
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the chunk rows for one id. Stored chunks are reused in Index order and
        /// overwritten, surplus ones are deleted, and missing ones are appended after the last
        /// reused Index. Example with an 8000-byte limit: stored Index 0, 1 and 2 and 10000 new
        /// bytes give Index 0 with 8000 bytes and Index 1 with 2000 bytes, delete Index 2, and
        /// insert nothing.
        /// </summary>
        private void SaveBinaryData(Guid id, byte[] data, bool saveAs)
        {
            Table<BinaryData> dataBinaries = _projectDatabase.BinaryData;
            List<BinaryData> savedBinaries = saveAs ? new List<BinaryData>(0) : (from binData in dataBinaries where binData.Id == id orderby binData.Index select binData).ToList();

            // Remove all binary data that are originally saved with the specified id.
            if (data == null)
            {
                // Null data deletes every stored chunk; an empty array ends the same way, because
                // the loop below deletes them all and inserts none.
                dataBinaries.DeleteAllOnSubmit(savedBinaries);
                return;
            }

            // Update binary data with specified id in DB.
            int newIndex = 0;
            int processedIndex = 0;
            foreach (var savedBinary in savedBinaries)
            {
                if (data.Length - processedIndex > 0)
                {
                    byte[] newData;
                    processedIndex = GetBinaryDataSegment(data, processedIndex, out newData);
                    savedBinary.Data = newData;
                    // Taken from the stored Index rather than counted, so appended chunks continue
                    // after the highest reused Index.
                    newIndex = savedBinary.Index + 1;
                }
                else
                {
                    dataBinaries.DeleteOnSubmit(savedBinary);
                }
            }

            // Add new binary data to DB.
            while (data.Length - processedIndex > 0)
            {
                byte[] newData;
                processedIndex = GetBinaryDataSegment(data, processedIndex, out newData);

                // Each chunk row gets its own PrimaryKey Guid; the payload's id and Index only
                // define order and ownership.
                var binData = new BinaryData { Id = id, Index = newIndex, Data = newData, PrimaryKey = Guid.NewGuid() };
                dataBinaries.InsertOnSubmit(binData);
                newIndex++;
            }
        }

        /// <summary>
        /// Same chunk reuse, deletion and append scheme as SaveBinaryData, applied to the XmlData
        /// table, with chunks measured in characters by GetStringDataSegment.
        /// </summary>
        private void SaveXmlData(Guid id, string data, bool saveAs)
        {
            Table<XmlData> dataXmls = _projectDatabase.XmlData;
            List<XmlData> savedXmls = saveAs ? new List<XmlData>(0) : (from d in dataXmls where d.Id == id orderby d.Index select d).ToList();

            if (data == null)
            {
                dataXmls.DeleteAllOnSubmit(savedXmls);
                return;
            }

            int newIndex = 0;
            int processedIndex = 0;
            foreach (var savedXml in savedXmls)
            {
                if (data.Length - processedIndex > 0)
                {
                    string newData;
                    processedIndex = GetStringDataSegment(data, processedIndex, out newData);
                    savedXml.Data = newData;
                    newIndex = savedXml.Index + 1;
                }
                else
                {
                    dataXmls.DeleteOnSubmit(savedXml);
                }
            }

            while (data.Length - processedIndex > 0)
            {
                string newData;
                processedIndex = GetStringDataSegment(data, processedIndex, out newData);

                var xmlData = new XmlData { Id = id, Index = newIndex, Data = newData, PrimaryKey = Guid.NewGuid() };
                dataXmls.InsertOnSubmit(xmlData);
                newIndex++;
            }
        }

        #endregion

        #region load database methods

        /// <summary>
        /// Project engineering data and custom attributes are stored under the project Guid, not
        /// under the project's integer Id.
        /// </summary>
        private void LoadProjectData(ProjectRecord2 projectRecord2)
        {
            lock (_dbLock)
            {
                var projectId = new Guid(projectRecord2.ProjectID);

                byte[] data = LoadBinaryData(projectId);
                projectRecord2.InternalSetEnigneeringData(data);

                string customAttributes = LoadXmlData(projectId);
                projectRecord2.InternalSetCustomAttributes(customAttributes);
            }
        }

        /// <summary>
        /// For each stored DTM of the project, adds a record to the runtime table, then fills its
        /// engineering data, custom attributes, FormatId and instance data records. Each instance
        /// data record gets its descriptor and a lazy reader, so its binary data is only fetched
        /// when read.
        /// </summary>
        private void LoadDtms(int projectId, IDTMTable2 dtmTable2, bool loadForSaveAs)
        {
            lock (_dbLock)
            {
                IEnumerable<DTM> savedDtms = from dtm in _projectDatabase.DTMs where dtm.ProjectId == projectId select dtm;
                foreach (var savedDtm in savedDtms)
                {
                    Guid dtmId = savedDtm.DTMId;

                    // Load DTM itself.
                    IDTMRecord2 dtmRecord = dtmTable2.Add(dtmId.ToString());

                    byte[] dataBinary = LoadBinaryData(dtmId);

                    var dtmRecord2 = (DTMRecord2)dtmRecord;
                    dtmRecord2.SetEnigneeringDataOnLoad(dataBinary);

                    string customeAttribues = LoadXmlData(dtmId);
                    dtmRecord2.SetCustomAttributesOnLoad(customeAttribues);

                    var dataInstanceData = (global::SydaRio.FdtContainer.DbAdapter.DTMInstanceData)dtmRecord.InstanceData;
                    dataInstanceData.InternalSetFormatId(savedDtm.FormatId);

                    // Load DTM InstanceData
                    var savedInstanceDatas = from data in _projectDatabase.DTMInstanceData where data.Id == dtmId select data;

                    foreach (var instanceData in savedInstanceDatas)
                    {
                        var instanceDataRecord = (DTMInstanceDataRecord)dataInstanceData.InternalAddRecord(instanceData.Key);
                        instanceDataRecord.InternalSetDescriptor(instanceData.Descriptor);
                        // Both dtmId and instanceDataRecord are declared inside the loops, so each
                        // reader captures its own DTM and key.
                        instanceDataRecord.InternalSetDataReader(new DtmInstanceDataReader(() => LoadDtmInstanceData(dtmId, instanceDataRecord.Key)));

                        // For a save-as load, the data is read now, while the binary cache is
                        // still set, and written into the record instead of waiting for the lazy
                        // reader.
                        if (loadForSaveAs)
                        {
                            byte[] data = LoadDtmInstanceData(dtmId, instanceDataRecord.Key);
                            instanceDataRecord.WriteData(data);
                        }
                    }
                }
            }
        }

        private void LoadAllDtmData(int projectId, IDTMTable2 dtmTable2)
        {
            lock (_dbLock)
            {
                // Materialized to a list of DTM Guids first, so the membership test below runs in
                // memory once per runtime DTM.
                var dataDtms = _projectDatabase.DTMs.Where(dtm => dtm.ProjectId == projectId).Select(dtm => dtm.DTMId).ToList();
                for (int i = 0; i < dtmTable2.Count(); i++)
                {
                    IDTMRecord2 dtmRecord = dtmTable2[i];
                    var dtmId = new Guid(dtmRecord.DTMID);
                    if (dataDtms.Contains(dtmId))
                    {
                        for (int j = 0; j < dtmRecord.InstanceData.Count(); j++)
                        {
                            ((DTMInstanceDataRecord)dtmRecord.InstanceData[j]).InternalLoadDataForSaveAs();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one runtime node per stored topology row of the project and fills its engineering
        /// data and custom attributes from the chunks under the node's DataIndex.
        /// </summary>
        private void LoadTopologyNodes(int projectId, ITopologyTable2 topologyTable2)
        {
            lock (_dbLock)
            {
                IEnumerable<Topology> savedTopologies = from t in _projectDatabase.TopologyNodes where t.ProjectId == projectId select t;
                foreach (var savedTopology in savedTopologies)
                {
                    var nodeRecord = (TopologyRecord2)topologyTable2.Add(savedTopology.NodeId.ToString());

                    byte[] binaryData = LoadBinaryData(savedTopology.DataIndex);
                    nodeRecord.InternalSetEnigneeringData(binaryData);

                    string xmlData = LoadXmlData(savedTopology.DataIndex);
                    nodeRecord.InternalSetCustomAttributes(xmlData);
                }
            }
        }

        private byte[] LoadBinaryData(Guid id)
        {
            // Uses the load-time cache when one is set and otherwise queries the database.
            return _binaryDataCache == null ? LoadBinaryDataFromDb(id) : _binaryDataCache[id];
        }

        /// <summary>
        /// Joins the chunks for the id in Index order. For stored chunks of 8000 and 2000 bytes, it
        /// allocates 10000 bytes and copies them to offsets 0 and 8000. It returns null when there
        /// are no chunks or all are empty.
        /// </summary>
        private byte[] LoadBinaryDataFromDb(Guid id)
        {
            var binaryDatas = (from data in _projectDatabase.BinaryData where data.Id == id orderby data.Index select data).ToList();
            int dataSize = 0;
            foreach (var binData in binaryDatas)
            {
                dataSize += binData.Data.Length;
            }
            if (dataSize == 0)
                return null;

            var newData = new byte[dataSize];
            int newIndex = 0;
            foreach (var binData in binaryDatas)
            {
                binData.Data.ToArray().CopyTo(newData, newIndex);
                newIndex += binData.Data.Length;
            }

            return newData;
        }

        private string LoadXmlData(Guid id)
        {
            // Has no database fallback, so it requires _xmlDataCache to have been built by
            // LoadProject or LoadAllProjectData.
            return _xmlDataCache[id];
        }

        /// <summary>
        /// Finds the instance data row by DTM Guid and Key and returns the chunks stored under its
        /// DataIndex; throws DbAdapter2Exception when no row exists, for example for a key that has
        /// not yet been submitted.
        /// </summary>
        private byte[] LoadDtmInstanceData(Guid dtmId, string key)
        {
            lock (_dbLock)
            {
                List<DTMInstanceData> savedInstanceDatas = (from savedData in _projectDatabase.DTMInstanceData where savedData.Id == dtmId where savedData.Key == key select savedData).ToList();
                if (savedInstanceDatas.Count == 0)
                    throw new OEMFDTContainer.Runtime.Callbacks.Exceptions.DbAdapter2Exception("DTM instance data not found.");

                Guid dataIndex = savedInstanceDatas[0].DataIndex;
                return LoadBinaryData(dataIndex);
            }
        }

        #endregion

        #region delete database methods

        private void RemoveProjectData(Project project)
        {
            lock (_dbLock)
            {
                // Only the chunks under the project Guid are removed; the project row itself is
                // deleted by DeleteProject.
                RemoveBinaryDataAndXmlData(project.ProjectId);
            }
        }

        private void RemoveDtms(Project project)
        {
            // The DTM rows are materialized before removal starts.
            List<DTM> savedDtms = CloneDtmListInProject(project.Id);
            foreach (var dtm in savedDtms)
            {
                RemoveSingleDtm(dtm);
            }
        }

        private List<DTM> CloneDtmListInProject(int projectId)
        {
            lock (_dbLock)
            {
                return (from dtm in _projectDatabase.DTMs where dtm.ProjectId == projectId select dtm).ToList();
            }
        }

        /// <summary>
        /// Queues deletion of each instance data row with the chunks under its DataIndex, then of
        /// the DTM's own chunks under its Guid, and finally of the DTM row; nothing is written
        /// until SubmitChanges.
        /// </summary>
        private void RemoveSingleDtm(DTM dtm)
        {
            lock (_dbLock)
            {
                Guid dtmId = dtm.DTMId;

                var savedInstanceDatas = from data in _projectDatabase.DTMInstanceData where data.Id == dtmId select data;
                foreach (var instanceData in savedInstanceDatas)
                {
                    RemoveBinaryDataAndXmlData(instanceData.DataIndex);
                    _projectDatabase.DTMInstanceData.DeleteOnSubmit(instanceData);
                }
                RemoveBinaryDataAndXmlData(dtmId);
                _projectDatabase.DTMs.DeleteOnSubmit(dtm);
            }
        }

        private void RemoveTopologyNodes(Project project)
        {
            lock (_dbLock)
            {
                IEnumerable<Topology> savedTopologies = from t in _projectDatabase.TopologyNodes where t.ProjectId == project.Id select t;
                foreach (var topology in savedTopologies)
                {
                    RemoveBinaryDataAndXmlData(topology.DataIndex);
                    _projectDatabase.TopologyNodes.DeleteOnSubmit(topology);
                }
            }
        }

        /// <summary>
        /// Queues deletion of every binary and XML chunk for the id, in any Index order; it takes
        /// no lock itself and relies on its callers holding _dbLock.
        /// </summary>
        private void RemoveBinaryDataAndXmlData(Guid id)
        {
            List<BinaryData> savedBinaryDatas = (from data in _projectDatabase.BinaryData where data.Id == id select data).ToList();
            _projectDatabase.BinaryData.DeleteAllOnSubmit(savedBinaryDatas);
            List<XmlData> savedXmlDatas = (from data in _projectDatabase.XmlData where data.Id == id select data).ToList();
            _projectDatabase.XmlData.DeleteAllOnSubmit(savedXmlDatas);
        }
        #endregion
        #endregion
    }
}
