/*
 * Keeps one project's device, topology and project-level records in memory as a DataSet of three
 * ProjectRecordTable tables, persisted as XML in a file whose path is the project name. In
 * pass-through mode each table is given SaveProjectRecord as its save delegate, so a save request
 * rewrites the whole file at once. Otherwise data stays in memory until SaveXML or SaveXMLAs
 * flushes every row and writes the file. InitClass builds the tables, opens and reads the file,
 * and makes sure a single project row exists that every table points at. Callers register under a
 * user ID, and when the last one unregisters the node detaches itself from the DBAdapterRoot and
 * disposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Data;
using System.Collections;
using System.IO;
using System.Xml.Schema;
using System.Resources;
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml;
using OEMFDTContainer.Runtime;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// A DataSet subclass whose tables are ProjectRecordTable instances wired back to this node's
    /// save method.
    /// </summary>
    [Serializable(), System.Runtime.InteropServices.ComVisible(false)]
    public class ProjectRecordNode : DataSet
    {
        /// <summary>
        /// Read-only mode suppresses every write path and makes OpenFileStream open the file for
        /// reading while letting others write.
        /// </summary>
        private DataAccessModeEnum m_dataAccessMode;
        /// <summary>
        /// Registered users keyed by user ID; because SortedList orders by key, GetUserList returns
        /// users in key order.
        /// </summary>
        private SortedList m_userList = new SortedList();
        /// <summary>
        /// Stream to the project file, null until OpenFileStream runs; it stays open so
        /// WriteDataToXml can rewrite in place, and DisposeAll closes it.
        /// </summary>
        private FileStream m_dataSetFile;
        private ProjectRecordTable tableDTMTable;
        private ProjectRecordTable tableTopologyTable;
        private ProjectRecordTable tableProjectTable;
        private DBProjectNode m_projectNode;
        /// <summary>
        /// True when every table save rewrites the file immediately rather than waiting for
        /// SaveXML.
        /// </summary>
        private bool m_passThroughMode;
        private string m_projectID;
        /// <summary>
        /// Used both as the name and as the file path of the XML store.
        /// </summary>
        private string m_projectName;
        private ResourceManager m_resourcemanager;
        private DBAdapterRoot m_dbRoot;
        /// <summary>
        /// Set at the end of a successful DeleteProjectRecord; blocks later writes from
        /// SaveProjectRecord, SaveXML and SaveXMLAs.
        /// </summary>
        private bool m_deleted;
        private bool m_externalMode;
        /// <summary>
        /// Holds whoever opened the project for writing; the setter does no checking, so the last
        /// assignment wins.
        /// </summary>
        private UserInformation m_exclusiveOpenedByUser;

        /// <summary>
        /// Leaves every private field at its default; only the base DataSet state is restored.
        /// </summary>
        protected ProjectRecordNode(SerializationInfo info, StreamingContext context) : base(info, context) { }

        // Used by the base Clone, which creates the instance without arguments.
        private ProjectRecordNode()
        {
            // Both collections share the handler so a removed table or relation refreshes the
            // cached table fields.
            CollectionChangeEventHandler handler = new CollectionChangeEventHandler(this.SchemaChanged);

            this.Tables.CollectionChanged += handler;
            this.Relations.CollectionChanged += handler;
        }

        /// <summary>
        /// The fields must be assigned before InitClass, which uses the name and mode flags to
        /// build the tables and open the file. Each construction gets a fresh GUID, which InitClass
        /// also uses as the DataSetName.
        /// </summary>
        public ProjectRecordNode(string projectName, bool passThrough, bool externalMode, DBAdapterRoot dbRoot, DataAccessModeEnum dataAccessMode)
        {
            m_dataAccessMode = dataAccessMode;
            m_projectID = Guid.NewGuid().ToString();
            m_projectName = projectName;
            m_passThroughMode = passThrough;
            m_externalMode = externalMode;
            m_dbRoot = dbRoot;

            this.InitClass();

            CollectionChangeEventHandler handler = new CollectionChangeEventHandler(this.SchemaChanged);

            this.Tables.CollectionChanged += handler;
            this.Relations.CollectionChanged += handler;
        }

        /// <summary>
        /// Rebuilds the node from serialization data, using the stored schema when there is one and
        /// InitClass otherwise.
        /// </summary>
        protected ProjectRecordNode(string projectName,
                                    bool passThrough,
                                    SerializationInfo info,
                                    StreamingContext context,
                                    bool externalMode,
                                    DBAdapterRoot dbRoot,
                                    DataAccessModeEnum dataAccessMode)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            m_dataAccessMode = dataAccessMode;
            m_projectID = Guid.NewGuid().ToString();
            m_projectName = projectName;
            m_passThroughMode = passThrough;
            m_externalMode = externalMode;
            m_dbRoot = dbRoot;

            string strSchema = (string)info.GetValue("XmlSchema", typeof(string));

            if (strSchema != null)
            {
                DataSet ds = new DataSet();

                // DTDs and external resolution are disabled while the schema text is parsed.
                ds.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)) { ProhibitDtd = true, XmlResolver = null });
                // Only the three known table names are wrapped as ProjectRecordTable, and each
                // only if the schema defines it.
                if (ds.Tables["DTMTable"] != null)
                {
                    this.Tables.Add(new ProjectRecordTable(ds.Tables["DTMTable"], new SaveDelegate(this.SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode));
                }
                if (ds.Tables["TopologyTable"] != null)
                {
                    this.Tables.Add(new ProjectRecordTable(ds.Tables["TopologyTable"], new SaveDelegate(this.SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode));
                }
                if (ds.Tables["ProjectRecordData"] != null)
                {
                    this.Tables.Add(new ProjectRecordTable(ds.Tables["ProjectRecordData"], new SaveDelegate(this.SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;

                // Merge with preserveChanges false and MissingSchemaAction.Add pulls in any
                // remaining schema items; InitVars then re-caches the typed table fields.
                this.Merge(ds, false, MissingSchemaAction.Add);
                this.InitVars();
            }
            else
            {
                this.InitClass();
            }

            // Loads the serialized data into the tables built above, so the schema must be in
            // place first.
            this.GetSerializationData(info, context);

            CollectionChangeEventHandler handler = new CollectionChangeEventHandler(this.SchemaChanged);

            this.Tables.CollectionChanged += handler;
            this.Relations.CollectionChanged += handler;
        }

        #region "Public Functions"
        /// <summary>
        /// In pass-through mode with write access the final state is written before the stream is
        /// closed, because WriteDataToXml needs the open stream.
        /// </summary>
        public void DisposeAll()
        {
            if ((m_passThroughMode) && (m_dataAccessMode != DataAccessModeEnum.DataAccessModeReadOnly))
            {
                WriteDataToXml();
            }

            if (m_dataSetFile != null)
            {
                m_dataSetFile.Close();
            }

            this.Dispose();
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Acts as the SaveDelegate of every table. It writes only in pass-through mode on a live,
        /// writable node; otherwise it does nothing and changes wait for SaveXML.
        /// </summary>
        public void SaveProjectRecord()
        {
            if ((m_passThroughMode) && (!m_deleted) && (m_dataAccessMode != DataAccessModeEnum.DataAccessModeReadOnly))
            {
                WriteDataToXml();
            }
        }

        /// <summary>
        /// Deletes the project's side files, empties and disposes the node, and removes the project
        /// file. The caller's lock ID must match the lock held on the project row.
        /// </summary>
        public void DeleteProjectRecord(Guid lockId)
        {
            try
            {
                // An empty lock GUID means nobody holds the lock, so deletion is refused before
                // the ID is even compared.
                if (m_projectNode.LockId == Guid.Empty)
                {
                    throw new NodeNotLockedException(
                        m_resourcemanager.GetString("NodeNotLocked")
                    );
                }

                if (m_projectNode.CheckLockId(lockId) == false)
                {
                    throw new InvalidLockIdException(
                        m_resourcemanager.GetString("InvalidLockID")
                    );
                }

                //Removes any records stored in additional files
                foreach (ProjectRecordTable tbl in this.Tables)
                {
                    // The DTM, EngineeringData and CustomAttributes values of each row are treated
                    // as file paths. A getter that throws is ignored, and the empty string then
                    // skips that file.
                    foreach (DBRecordNode node in tbl.Rows)
                    {
                        FileInfo fi;

                        string strFile = string.Empty;

                        try
                        {
                            strFile = node.DTM;
                        }
                        catch
                        {

                        }

                        if (strFile != string.Empty)
                        {
                            fi = new FileInfo(strFile);

                            if (fi.Exists)
                            {
                                fi.Delete();
                            }
                        }

                        // The path is reset before each getter so a failed read cannot reuse the
                        // previous field's path and delete the wrong file.
                        strFile = string.Empty;

                        try
                        {
                            strFile = node.EngineeringData;
                        }
                        catch
                        {

                        }
                        if (strFile != string.Empty)
                        {
                            fi = new FileInfo(strFile);

                            if (fi.Exists)
                            {
                                fi.Delete();
                            }
                        }

                        strFile = string.Empty;

                        try
                        {
                            strFile = node.CustomAttributes;
                        }
                        catch
                        {

                        }

                        if (strFile != string.Empty)
                        {
                            fi = new FileInfo(strFile);

                            if (fi.Exists)
                            {
                                fi.Delete();
                            }
                        }
                    }
                }

                // Rows are cleared before DisposeAll, so in pass-through mode the final write
                // stores an empty data set just before the file itself is deleted.
                this.Clear();

                m_dbRoot.RemoveNodeFromArray(this);
                this.DisposeAll();

                FileInfo fi2 = new FileInfo(m_projectName);

                if (fi2.Exists)
                {
                    fi2.Delete();
                }

                // Set only after every step succeeds; any exception leaves it false and is wrapped
                // in DeleteProjectRecordException.
                m_deleted = true;
            }
            catch (Exception ex)
            {
                throw new DeleteProjectRecordException(
                    m_resourcemanager.GetString("DeleteProjectError"),
                    ex
                );
            }
        }
        #endregion

        #region "Public Properties"

        internal DBRecordNode ProjectNode
        {
            get
            {
                return m_projectNode;
            }
        }

        public string ProjectName
        {
            get
            {
                return m_projectName;
            }
        }

        public string ProjectID
        {
            get
            {
                return m_projectID;
            }
        }

        /// <summary>
        /// Supplies the messages for the exceptions this class throws.
        /// </summary>
        public ResourceManager ProjectRecordNodeResourceManager
        {
            get
            {
                return m_resourcemanager;
            }
        }

#pragma warning disable 1591
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ProjectRecordTable DTMTable
        {
            get
            {
                return this.tableDTMTable;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ProjectRecordTable TopologyTable
        {
            get
            {
                return this.tableTopologyTable;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ProjectRecordTable ProjectRecordData
        {
            get
            {
                return this.tableProjectTable;
            }
        }
#pragma warning restore 1591
        #endregion

        #region "Public Overrides"

        /// <summary>
        /// The base Clone copies the schema through the private constructor, so the private fields
        /// are copied by hand and InitVars points the cached tables at the clone's own tables. The
        /// project row, file stream and user list are not carried over.
        /// </summary>
        public override DataSet Clone()
        {
            ProjectRecordNode cln = ((ProjectRecordNode)(base.Clone()));
            cln.m_projectID = m_projectID;
            cln.m_projectName = m_projectName;
            cln.m_passThroughMode = m_passThroughMode;
            cln.m_externalMode = m_externalMode;
            cln.m_dbRoot = m_dbRoot;
            cln.m_dataAccessMode = m_dataAccessMode;
            cln.InitVars();

            return cln;
        }

        public UserInformation ExclusiveOpenedByUser
        {
            get
            {
                return m_exclusiveOpenedByUser;
            }
            set
            {
                m_exclusiveOpenedByUser = value;
            }
        }

        public SortedList UserList
        {
            get
            {
                return m_userList;
            }
        }

        /// <summary>
        /// Returns a copy of the registered users, so changes to the array do not affect the list.
        /// </summary>
        public UserInformation[] GetUserList()
        {
            UserInformation[] userList = new UserInformation[m_userList.Count];

            for (int nCount = 0; nCount < m_userList.Count; nCount++)
            {
                userList[nCount] = (UserInformation)m_userList.GetByIndex(nCount);
            }

            return userList;
        }

        /// <summary>
        /// SortedList.Add throws on a duplicate or null key, so each user ID must be unique;
        /// ProjectRecordHelper passes a fresh GUID.
        /// </summary>
        public void RegisterUser(UserInformation userInfo, string userID)
        {
            m_userList.Add(userID, userInfo);
        }

        /// <summary>
        /// Removing an unknown ID does nothing. Once the count reaches zero the node disposes
        /// itself: for example, a single helper opened and then disposed takes the count from 1 to
        /// 0, and the node is removed from the root and written out and closed.
        /// </summary>
        public void UnregisterUser(string userID)
        {
            m_userList.Remove(userID);

            if (m_userList.Count == 0)
            {
                m_dbRoot.RemoveNodeFromArray(this);
                DisposeAll();
            }
        }
        #endregion



        /// <summary>
        /// Re-reads the three tables by name; a missing table leaves its field null, and each table
        /// that is present refreshes its own cached state.
        /// </summary>
        internal void InitVars()
        {
            this.tableDTMTable = ((ProjectRecordTable)(this.Tables["DTMTable"]));

            if ((this.tableDTMTable != null))
            {
                this.tableDTMTable.InitVars();
            }

            this.tableTopologyTable = ((ProjectRecordTable)(this.Tables["TopologyTable"]));

            if ((this.tableTopologyTable != null))
            {
                this.tableTopologyTable.InitVars();
            }

            this.tableProjectTable = ((ProjectRecordTable)(this.Tables["ProjectRecordData"]));

            if ((this.tableProjectTable != null))
            {
                this.tableProjectTable.InitVars();
            }
        }

        /// <summary>
        /// Used only in non-pass-through mode. If the file existed at construction,
        /// InitialiseDataFile already opened the stream; otherwise it is created here on first
        /// save. Rows flush their own data before the XML is written.
        /// </summary>
        internal void SaveXML()
        {
            try
            {
                if ((!m_passThroughMode) && (!m_deleted))
                {
                    if (!File.Exists(m_projectName))
                    {
                        this.OpenFileStream();
                    }

                    //Flush the data out of the device records
                    foreach (ProjectRecordTable tbl in this.Tables)
                    {
                        foreach (DBRecordNode rec in tbl.Rows)
                        {
                            rec.FlushData();
                        }
                    }

                    WriteDataToXml();
                }

            }
            catch (Exception ex)
            {
                throw new FlushDataException(
                    m_resourcemanager.GetString("FlushDataException"),
                    ex
                );
            }
        }

        /// <summary>
        /// Moves the store to a new path and forces read-write mode. On failure the old name,
        /// stream and mode are restored; pass-through mode is not checked, so the write always
        /// happens.
        /// </summary>
        internal void SaveXMLAs(string projectName)
        {
            string tmpProjectName = m_projectName;

            FileStream tmpSync = m_dataSetFile;
            DataAccessModeEnum tmpMode = m_dataAccessMode;
            try
            {
                m_projectName = projectName;
                m_dataAccessMode = DataAccessModeEnum.DataAccessModeReadWrite;

                this.OpenFileStream();

                // The old stream is closed only after the new one opens, so a failed open leaves
                // the original file still in use.
                if (tmpSync != null)
                {
                    tmpSync.Close();
                }

                if (!m_deleted)
                {
                    //Flush the data out of the device records
                    foreach (ProjectRecordTable tbl in this.Tables)
                    {
                        foreach (DBRecordNode rec in tbl.Rows)
                        {
                            rec.FlushData();
                        }
                    }

                    WriteDataToXml();
                }
            }
            catch (Exception ex)
            {
                m_projectName = tmpProjectName;
                m_dataSetFile = tmpSync;
                m_dataAccessMode = tmpMode;

                throw new FlushDataException(
                    m_resourcemanager.GetString("FlushDataException"),
                    ex
                );
            }
        }

        #region "Protected Methods"

        /// <summary>
        /// Tables and relations are left out of this serialization path; ReadXmlSerializable and
        /// the schema constructor rebuild them as ProjectRecordTable instances.
        /// </summary>
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        /// <summary>
        /// Reset drops the current tables, and the XML is read into a plain DataSet so each known
        /// table can be wrapped before merging.
        /// </summary>
        protected override void ReadXmlSerializable(XmlReader reader)
        {
            this.Reset();
            DataSet ds = new DataSet();
            ds.ReadXml(reader);

            if (ds.Tables["DTMTable"] != null)
            {
                this.Tables.Add(new ProjectRecordTable(ds.Tables["DTMTable"], new SaveDelegate(this.SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode));
            }
            if (ds.Tables["TopologyTable"] != null)
            {
                this.Tables.Add(new ProjectRecordTable(ds.Tables["TopologyTable"], new SaveDelegate(this.SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode));
            }
            if (ds.Tables["ProjectRecordData"] != null)
            {
                this.Tables.Add(new ProjectRecordTable(ds.Tables["ProjectRecordData"], new SaveDelegate(this.SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode));
            }
            this.DataSetName = ds.DataSetName;
            this.Prefix = ds.Prefix;
            this.Namespace = ds.Namespace;
            this.Locale = ds.Locale;
            this.CaseSensitive = ds.CaseSensitive;
            this.EnforceConstraints = ds.EnforceConstraints;

            this.Merge(ds, false, MissingSchemaAction.Add);

            this.InitVars();
        }

        /// <summary>
        /// The schema is written to memory and the stream rewound to the start so XmlSchema.Read
        /// can parse it back.
        /// </summary>
        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream stream = new MemoryStream();
            this.WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;

            return System.Xml.Schema.XmlSchema.Read(new XmlTextReader(stream) { ProhibitDtd = true, XmlResolver = null }, null);
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Rewrites the file from the start and truncates it at the end of the new XML. For
        /// example, a 5000-byte file rewritten with 3000 bytes is cut to 3000, leaving no stale
        /// tail.
        /// </summary>
        private void WriteDataToXml()
        {
            m_dataSetFile.Position = 0;
            this.WriteXml(m_dataSetFile);
            m_dataSetFile.Flush();
            m_dataSetFile.SetLength(m_dataSetFile.Position);
        }

        /// <summary>
        /// Writers allow other processes to read only; read-only opens allow others to read and
        /// write. OpenOrCreate creates an empty file if none exists.
        /// </summary>
        private void OpenFileStream()
        {
            FileAccess fileAccess = FileAccess.ReadWrite;
            FileShare fileShare = FileShare.Read;

            if (m_dataAccessMode == DataAccessModeEnum.DataAccessModeReadOnly)
            {
                fileAccess = FileAccess.Read;
                fileShare = FileShare.ReadWrite;
            }

            try
            {
                m_dataSetFile = new FileStream(m_projectName, FileMode.OpenOrCreate,
                        fileAccess, fileShare);
            }
            catch (IOException)
            {
                // An IOException, such as the file being held by another writer, is reported as an
                // access failure.
                throw new UnauthorizedAccessException();
            }
        }

        /// <summary>
        /// Read errors are swallowed, so a new or empty file leaves the tables empty while the
        /// stream stays open for later writes.
        /// </summary>
        private void OpenFileAndReadData()
        {
            this.OpenFileStream();
            try
            {
                this.ReadXml(m_dataSetFile);
            }
            catch
            { }
        }

        /// <summary>
        /// Pass-through mode always opens the file, creating it if needed, because saves write
        /// straight to it; otherwise an absent file is left until SaveXML.
        /// </summary>
        private void InitialiseDataFile()
        {
            if (m_passThroughMode)
            {
                this.OpenFileAndReadData();
            }
            else
            {
                if (File.Exists(m_projectName))
                {
                    this.OpenFileAndReadData();
                }
            }
        }

        /// <summary>
        /// Sets the data set properties, creates the three tables, loads any existing file, and
        /// then links the tables to the project row.
        /// </summary>
        private void InitClass()
        {
            this.DataSetName = m_projectID;
            this.Prefix = string.Empty;
            Namespace = "http://tempuri.org/XMLSchema.xsd";
            this.Locale = new System.Globalization.CultureInfo("en-US");
            this.CaseSensitive = false;
            this.EnforceConstraints = true;

            this.tableDTMTable = new ProjectRecordTable("DTMTable", new SaveDelegate(SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode);
            this.Tables.Add(this.tableDTMTable);

            this.tableTopologyTable = new ProjectRecordTable("TopologyTable", new SaveDelegate(SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode);
            this.Tables.Add(this.tableTopologyTable);

            this.tableProjectTable = new ProjectRecordTable("ProjectRecordData", new SaveDelegate(SaveProjectRecord), m_projectName, m_passThroughMode, m_externalMode);
            this.Tables.Add(this.tableProjectTable);

            this.InitialiseDataFile();

            // Exactly one project row is kept: a new one is created for an empty file, otherwise
            // the first loaded row is reused and its parent re-linked.
            if ((this.tableProjectTable.Rows.Count == 0))
            {
                m_projectNode = (DBProjectNode)this.tableProjectTable.NewProjectRecordTableRow();
                m_projectNode.Parent = this;
                m_projectNode.RowName = "ProjectDataRow";
                this.tableProjectTable.Rows.Add(m_projectNode);
            }
            else
            {
                m_projectNode = ((DBProjectNode)(this.tableProjectTable.Rows[0]));
                m_projectNode.Parent = this;
            }

            // Every table gets the same project row, including tables whose rows came from the
            // file.
            this.tableDTMTable.ProjectNode = m_projectNode;
            this.tableProjectTable.ProjectNode = m_projectNode;
            this.tableTopologyTable.ProjectNode = m_projectNode;
        }

        /// <summary>
        /// Only removals refresh the cached fields, so none of them keeps pointing at a table that
        /// has left the collection.
        /// </summary>
        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if ((e.Action == CollectionChangeAction.Remove))
            {
                this.InitVars();
            }
        }

        #endregion

    }

}
