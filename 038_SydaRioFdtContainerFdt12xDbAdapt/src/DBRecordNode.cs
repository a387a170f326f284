/*
 * A DataRow subclass that serves as either a project-record row or a DTM catalogue row, adds a
 * single-holder write lock keyed by a Guid, and stores named data either in the row's own columns
 * (internal mode) or in XML files whose paths the row's columns hold (external mode). Callers take
 * the lock with AcquireWriteLock, pass the returned Guid to SaveData or SaveCatalogueData, and
 * finish with ReleaseWriteLock. Byte data is kept as an uppercase hex string in both modes. In
 * external mode without pass-through, saves and first reads go to m_cachedData, and FlushData is
 * what writes them to disk. Lock changes and data changes reach subscribers through one shared
 * DBRecordEvents object.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Text;
using System.Xml;
using System.Threading;
using System.Data;
using OEMFDTContainer.Runtime;
using System.Reflection;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
  /// <summary>
  /// Not exposed to COM. Each instance works against exactly one of two tables, chosen in the
  /// constructor, so the project-record accessors and the catalogue accessors are never both usable
  /// on one row.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
    public class DBRecordNode : System.Data.DataRow
    {
        #region fields

        /// <summary>
        /// Set only when the row belongs to a ProjectRecordTable and null otherwise, so every
        /// project-column accessor below requires a project-record row.
        /// </summary>
        private SydaRio.FdtContainer.Fdt12xDbAdapter.ProjectRecordTable tableProjectRecordTable;        // strongly typed table.

        private SydaRio.FdtContainer.Fdt12xDbAdapter.DTMCatalogueTable tableCatalogue;        // strongly typed table.

        /// <summary>
        /// Writer lock whose ownership tracks m_lockId: it is taken with a zero timeout in
        /// AcquireWriteLock and released in ReleaseWriteLock. ReaderWriterLock ties ownership to
        /// the acquiring thread, so the release has to run on that same thread.
        /// </summary>
        private System.Threading.ReaderWriterLock m_lockSynchronisation;
        /// <summary>
        /// Guid.Empty means unlocked, and any other value is the token a caller must present to
        /// save or release. Every guarded method tests for Empty before calling CheckLockId,
        /// because CheckLockId alone would accept Guid.Empty on an unlocked node.
        /// </summary>
        private System.Guid m_lockId;
        /// <summary>
        /// User who holds the lock. It is reported to callers whose lock request is refused, passed
        /// to event handlers, and cleared on release.
        /// </summary>
        private OEMFDTContainer.Runtime.UserInformation m_userInformation;
        private SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks.DBRecordEvents m_DBRecordEvents;
        /// <summary>
        /// Invoked after every successful SaveData or SaveCatalogueData write.
        /// </summary>
        private SaveDelegate m_SaveFunction;
        /// <summary>
        /// Path whose directory is where external-mode XML files are placed.
        /// </summary>
        private string m_projectID;
        private ResourceManager m_resourcemanager;
        /// <summary>
        /// Maps an external file path to the full XML text pending for it, which is a declaration
        /// plus a Data element. Non-pass-through saves and first reads fill it, and FlushData
        /// empties it.
        /// </summary>
        private Hashtable m_cachedData;
        /// <summary>
        /// When true, the DTM, CustomAttributes and EngineeringData columns hold file paths and the
        /// data lives in XML files. When false, the hex text sits in the Binary* or catalogue
        /// columns.
        /// </summary>
        private bool m_externalMode;
        /// <summary>
        /// When true, external-mode reads and writes go straight to the file; when false, they go
        /// through m_cachedData. The constructor overwrites this initial value.
        /// </summary>
        private bool m_PassThroughMode = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the row through DataTable's row builder and picks its table by exact type name. A
        /// ProjectRecordTable, but not a subclass of it, fills tableProjectRecordTable; any other
        /// table is cast to DTMCatalogueTable, and that cast throws InvalidCastException if the
        /// table is neither. The node starts unlocked with an empty cache.
        /// </summary>
        internal DBRecordNode(DataRowBuilder rb, SaveDelegate saveFunction, String projectID,
            bool passThrough, bool externalMode)
            : base(rb)
        {
            m_PassThroughMode = passThrough;
            m_externalMode = externalMode;
            if (this.Table.GetType().ToString() ==
                "SydaRio.FdtContainer.Fdt12xDbAdapter.ProjectRecordTable")
            {
                tableProjectRecordTable = (ProjectRecordTable)(this.Table);
            }
            else
            {
                tableCatalogue = (DTMCatalogueTable)(this.Table);
            }
            m_lockSynchronisation = new ReaderWriterLock();
            m_lockId = Guid.Empty;
            m_DBRecordEvents = new
                SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks.DBRecordEvents();
            m_SaveFunction = saveFunction;
            m_projectID = projectID;
            // The localized messages for the exceptions below are looked up from this embedded
            // resource of the executing assembly.
            m_resourcemanager = new ResourceManager(
                "SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings",
                System.Reflection.Assembly.GetExecutingAssembly());
            m_cachedData = new Hashtable();
        }

        #endregion

        #region Events

        /// <summary>
        /// The same object that the Locked, Unlocked and DataChanged event accessors forward to, so
        /// subscribing here or on the node adds to the same handler lists.
        /// </summary>
        public SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks.DBRecordEvents Events
        {
            get
            {
                return m_DBRecordEvents;
            }
        }

        /// <summary>
        /// Forwards a change notification with the current lock holder added; that user is null
        /// while the node is unlocked.
        /// </summary>
        public void OnDataChanged(object sender, String changedData, String changeInfo)
        {
            if (m_DBRecordEvents != null)
            {
                m_DBRecordEvents.OnDataChanged(sender, m_userInformation, changedData, changeInfo);
            }
        }

        #endregion

        #region Lock methods

        /// <summary>
        /// Grants the lock to one holder under a fresh Guid. A request made while m_lockId is set
        /// is refused with WriteLocksHeldException, and lockedByUser names the holder. Because
        /// lockedByUser is an out parameter, the caller's variable is written even though the call
        /// ends in an exception. Every exception raised inside, these included, reaches the caller
        /// as the inner exception of AcquireWriteLocksException.
        /// </summary>
        public virtual void AcquireWriteLock(DBRecordHelper recordHelper,
            UserInformation userInformation, 
            out UserInformation lockedByUser, out Guid lockId)
        {
            lockedByUser = null;
            try
            {
                lockId = Guid.Empty;
                // This check runs before the ReaderWriterLock is touched, so a request that the
                // lock would grant again to the owning thread is still refused.
                if(m_lockId != Guid.Empty)
                {
                    String err = m_resourcemanager.GetString("WriteLockHeld");
                    lockedByUser = m_userInformation;
                    throw new WriteLocksHeldException(err);
                }

                if (m_lockSynchronisation != null)
                {
                    // A timeout of 0 means no waiting. If another thread holds the lock,
                    // ReaderWriterLock throws ApplicationException, and the catch below wraps it.
                    m_lockSynchronisation.AcquireWriterLock(0);
                    if (m_lockSynchronisation.IsWriterLockHeld)
                    {
                        m_lockId = Guid.NewGuid();
                        m_userInformation = userInformation;
                        // Handlers see the new holder, and the event fires before the Guid is
                        // handed back through lockId.
                        m_DBRecordEvents.OnLocked(recordHelper, m_userInformation);
                        lockId = m_lockId;
                    }
                    else
                    {
                        if (m_lockId == Guid.Empty)
                        {
                            String err = m_resourcemanager.GetString("ReadLockHeld");
                            lockedByUser = m_userInformation;
                            throw new ReadLocksHeldException(err);
                        }
                        else
                        {
                            String err = m_resourcemanager.GetString("WriteLockHeld");
                            lockedByUser = m_userInformation;
                            throw new WriteLocksHeldException(err);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AcquireWriteLocksException(m_resourcemanager.GetString("AquireWriteLocksError"), ex);
            }
        }

        /// <summary>
        /// Works like the other overload, except the node takes the caller's projectLock as its
        /// token instead of a new Guid. One token can therefore lock several nodes and later
        /// release each of them.
        /// </summary>
        public virtual void AcquireWriteLock(DBRecordHelper recordHelper,
            UserInformation userInformation,
            Guid projectLock,
            out UserInformation lockedByUser, out Guid lockId)
        {
            lockedByUser = null;
            try
            {
                lockId = Guid.Empty;
                if (m_lockId != Guid.Empty)
                {
                    String err = m_resourcemanager.GetString("WriteLockHeld");
                    lockedByUser = m_userInformation;
                    throw new WriteLocksHeldException(err);
                }

                if (m_lockSynchronisation != null)
                {
                    m_lockSynchronisation.AcquireWriterLock(0);
                    if (m_lockSynchronisation.IsWriterLockHeld)
                    {
                        m_lockId = projectLock;
                        m_userInformation = userInformation;
                        m_DBRecordEvents.OnLocked(recordHelper, m_userInformation);
                        lockId = m_lockId;
                    }
                    else
                    {
                        if (m_lockId == Guid.Empty)
                        {
                            String err = m_resourcemanager.GetString("ReadLockHeld");
                            lockedByUser = m_userInformation;
                            throw new ReadLocksHeldException(err);
                        }
                        else
                        {
                            String err = m_resourcemanager.GetString("WriteLockHeld");
                            lockedByUser = m_userInformation;
                            throw new WriteLocksHeldException(err);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new AcquireWriteLocksException(m_resourcemanager.GetString("AquireWriteLocksError"), ex);
            }
        }

        /// <summary>
        /// Releases only when the node is locked and lockId matches. A mismatch throws
        /// InvalidLockIdException and an unlocked node throws NodeNotLockedException, and both come
        /// back wrapped in ReleaseWriteLockException.
        /// </summary>
        public virtual void ReleaseWriteLock(DBRecordHelper recordHelper, Guid lockId)
        {
            try
            {
                if (m_lockId == Guid.Empty)
                {
                    throw new NodeNotLockedException(
                        m_resourcemanager.GetString("NodeNotLocked"));
                }
                else if (!CheckLockId(lockId))
                {
                    throw new InvalidLockIdException(
                        m_resourcemanager.GetString("InvalidLockID"));
                }
                else
                {
                    // The lock is released before the state is reset. If this call throws, for
                    // example on a thread that doesn't own the lock, the node keeps its token and
                    // holder.
                    m_lockSynchronisation.ReleaseWriterLock();
                    // Fires while m_userInformation still names the holder, so handlers learn who
                    // released; clearing the field first would pass null.
                    m_DBRecordEvents.OnUnlocked(recordHelper, m_userInformation);
                    m_lockId = Guid.Empty;
                    m_userInformation = null;
                }
            }
            catch (Exception ex)
            {
                throw new ReleaseWriteLockException(m_resourcemanager.GetString("ReleaseWriteLocksError"), ex);
            }
        }

        #endregion

        #region Data methods

        /// <summary>
        /// Checks the token, writes the bytes as hex to the row column or to the external file, as
        /// m_externalMode selects, and then runs the save delegate. For example, {0x0A, 0xFF} is
        /// stored as "0AFF". Any failure, including a bad token, comes back as SaveDataException.
        /// </summary>
        public void SaveData(String name, byte[] data, Guid lockId, RecordType recordType)
        {
            try
            {
                if (m_lockId == Guid.Empty)
                {
                    throw new NodeNotLockedException(
                        m_resourcemanager.GetString("NodeNotLocked"));
                }
                else if (!CheckLockId(lockId))
                {
                    throw new InvalidLockIdException(
                        m_resourcemanager.GetString("InvalidLockID"));
                }
                else
                {
                    if (m_externalMode)
                    {
                        SaveDataInExternalMode(name, data, recordType);
                    }
                    else
                    {
                        SaveDataInInternalMode(name, data);
                    }

                    // Runs only after the write succeeded; an exception in the write skips it.
                    m_SaveFunction();
                }
            }
            catch (Exception ex)
            {
                throw new SaveDataException(m_resourcemanager.GetString("SaveDataError"), ex);
            }
        }

        /// <summary>
        /// String counterpart of the byte overload. The text is stored unchanged, without hex
        /// conversion, so LoadStringData returns it as given, while LoadData would try to parse it
        /// as hex.
        /// </summary>
        public void SaveData(String name, String data, Guid lockId, RecordType recordType)
        {
            try
            {
                if (m_lockId == Guid.Empty)
                {
                    throw new NodeNotLockedException(
                        m_resourcemanager.GetString("NodeNotLocked"));
                }
                else if (!CheckLockId(lockId))
                {
                    throw new InvalidLockIdException(
                        m_resourcemanager.GetString("InvalidLockID"));
                }
                else
                {
                    if (m_externalMode)
                    {
                        SaveDataInExternalMode(name, data, recordType);
                    }
                    else
                    {
                        SaveDataInInternalMode(name, data);
                    }

                    m_SaveFunction();
                }
            }
            catch (Exception ex)
            {
                throw new SaveDataException(m_resourcemanager.GetString("SaveDataError"), ex);
            }
        }

        /// <summary>
        /// Accepts only the name "DTMCatalogue"; any other name raises ArgumentException, which is
        /// wrapped in SaveDataException. The value goes straight into the catalogue column whatever
        /// m_externalMode is.
        /// </summary>
        public void SaveCatalogueData(String name, String data, Guid lockId)
        {
            try
            {
                if (m_lockId == Guid.Empty)
                {
                    throw new NodeNotLockedException(
                        m_resourcemanager.GetString("NodeNotLocked"));
                }
                else if (!CheckLockId(lockId))
                {
                    throw new InvalidLockIdException(
                        m_resourcemanager.GetString("InvalidLockID"));
                }
                else
                {
                    if (name == "DTMCatalogue")
                    {
                        DTMCatalogue = data;
                    }
                    else
                    {
                        throw new ArgumentException();
                    }

                    m_SaveFunction();
                }
            }
            catch (Exception ex)
            {
                throw new SaveDataException(m_resourcemanager.GetString("CatalogueSaveError"), ex);
            }
        }

        /// <summary>
        /// Reads the hex text stored for the name and turns it into bytes. An unset BinaryDTM
        /// column gives an empty array. Non-hex text and other unset values end in
        /// LoadDataException.
        /// </summary>
        public byte[] LoadData(String name, Guid lockId)
        {
            try
            {
                byte[] res;
                if (m_externalMode)
                {
                    res = LoadByteDataInExternalMode(name);
                }
                else
                {
                    res = LoadByteDataInInternalMode(name);
                }
                return res;
            }
            catch (Exception ex)
            {
                throw new LoadDataException(m_resourcemanager.GetString("LoadDataError"), ex);
            }
        }

        /// <summary>
        /// Returns the stored text as is. In internal mode, names other than DTM, CustomAttributes,
        /// EngineeringData and DTMCatalogue return null.
        /// </summary>
        public String LoadStringData(String name, Guid lockId)
        {
            try
            {
                String res;
                if (m_externalMode)
                {
                    res = LoadStringDataInExternalMode(name);
                }
                else
                {
                    res = LoadStringDataInInternalMode(name);
                }
                return res;
            }
            catch (Exception ex)
            {
                throw new LoadDataException(m_resourcemanager.GetString("LoadDataError"), ex);
            }
        }

        /// <summary>
        /// Returns the catalogue column for the name "DTMCatalogue". On a DBNull column the getter
        /// raises StrongTypingException, which is caught here and turned into an empty string. Any
        /// other error, including an unknown name, becomes LoadDataException.
        /// </summary>
        public String LoadCatalogueData(String name, Guid lockId)
        {
            try
            {
                if (!m_lockId.Equals(Guid.Empty))
                {
                    CheckLockId(lockId);
                }
                String res;
                if (name == "DTMCatalogue")
                {
                    res = DTMCatalogue;
                }
                else
                {
                    throw new ArgumentException();
                }
                return res;
            }
            catch (StrongTypingException)
            {
                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new LoadDataException(m_resourcemanager.GetString("CatalogueLoadError"), ex);
            }
        }

        #endregion

        #region Misc methods

        /// <summary>
        /// Plain Guid equality with the held token. An unlocked node holds Guid.Empty, so
        /// Guid.Empty matches it, which is why callers test for the unlocked state first.
        /// </summary>
        public bool CheckLockId(Guid lockId)
        {
            return lockId.Equals(m_lockId);
        }


        /// <summary>
        /// Writes each cached entry to the file named by its key and then empties the cache. The
        /// text goes out as is through WriteRaw, in UTF-8, which is the XmlTextWriter default for a
        /// null encoding. If any write fails, the cache isn't cleared: every entry stays pending,
        /// including those already written, and the error comes back as FlushDataException.
        /// </summary>
        public void FlushData()
        {
            try
            {
                IDictionaryEnumerator e = m_cachedData.GetEnumerator();
                while (e.MoveNext())
                {
                    String key = (String)e.Key;
                    String data = (String)e.Value;
                    // Creates the file, or overwrites it if it exists.
                    XmlTextWriter xmlWriter = new XmlTextWriter(key, null);
                    xmlWriter.Formatting = Formatting.Indented;
                    xmlWriter.WriteRaw(data);
                    xmlWriter.Flush();
                    xmlWriter.Close();
                }
                m_cachedData.Clear();
            }
            catch (Exception ex)
            {
                throw new FlushDataException(m_resourcemanager.GetString("FlushDataError"), ex);
            }
        }
        #endregion

        #region strongly typed access

        /// <summary>
        /// Getters for the project columns throw StrongTypingException when the column is DBNull;
        /// BinaryDTM and BinaryCustomAttributes below are the exceptions. Setters write the value
        /// straight into the DataRow.
        /// </summary>
        public String RowName
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.RowNameColumn];
                if (value is System.DBNull)
                {
                    throw new StrongTypingException(OEMFDTContainer.Runtime.Resources.CommChannelContainerResources.StrongTypingExceptingCannotGetValueBecauseItIsDbNull, null);
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.RowNameColumn] = value;
            }
        }

        public String DTM
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.DTMColumn];
                if (value is System.DBNull)
                {
                    throw new StrongTypingException(OEMFDTContainer.Runtime.Resources.CommChannelContainerResources.StrongTypingExceptingCannotGetValueBecauseItIsDbNull, null);
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.DTMColumn] = value;
            }
        }

        public String CustomAttributes
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.CustomAttributesColumn];
                if (value is System.DBNull)
                {
                    throw new StrongTypingException(OEMFDTContainer.Runtime.Resources.CommChannelContainerResources.StrongTypingExceptingCannotGetValueBecauseItIsDbNull, null);
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.CustomAttributesColumn] = value;
            }
        }

        public String EngineeringData
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.EngineeringDataColumn];
                if (value is System.DBNull)
                {
                    throw new StrongTypingException(OEMFDTContainer.Runtime.Resources.CommChannelContainerResources.StrongTypingExceptingCannotGetValueBecauseItIsDbNull, null);
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.EngineeringDataColumn] = value;
            }
        }

        /// <summary>
        /// Returns an empty string for DBNull, so loading an unset DTM in internal mode gives an
        /// empty array instead of an error.
        /// </summary>
        public String BinaryDTM
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.BinaryDTMColumn];
                if (value is System.DBNull)
                {
                    return String.Empty;
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.BinaryDTMColumn] = value;
            }
        }

        /// <summary>
        /// Returns null for DBNull, unlike BinaryDTM.
        /// </summary>
        public String BinaryCustomAttributes
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.BinaryCustomAttributesColumn];
                if (value is System.DBNull)
                {
                    return null;
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.BinaryCustomAttributesColumn] = value;
            }
        }

        public String BinaryEngineeringData
        {
            get
            {
                Object value = this[this.tableProjectRecordTable.BinaryEngineeringDataColumn];
                if (value is System.DBNull)
                {
                    throw new StrongTypingException(OEMFDTContainer.Runtime.Resources.CommChannelContainerResources.StrongTypingExceptingCannotGetValueBecauseItIsDbNull, null);
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableProjectRecordTable.BinaryEngineeringDataColumn] = value;
            }
        }

        /// <summary>
        /// Reads the catalogue table's column, so it works only on rows built for a
        /// DTMCatalogueTable.
        /// </summary>
        public String DTMCatalogue
        {
            get
            {
                Object value = this[this.tableCatalogue.DTMCatalogueColumn];
                if (value is System.DBNull)
                {
                    throw new StrongTypingException(OEMFDTContainer.Runtime.Resources.CommChannelContainerResources.StrongTypingExceptingCannotGetValueBecauseItIsDbNull, null);
                }
                else
                {
                    return ((string)(value));
                }
            }
            set
            {
                this[this.tableCatalogue.DTMCatalogueColumn] = value;
            }
        }

        /// <summary>
        /// The Is...Null and Set...Null pairs test or clear a column without going through the
        /// throwing getters; each Set...Null stores DBNull.
        /// </summary>
        public bool IsRowNameNull()
        {
            return this.IsNull(this.tableProjectRecordTable.RowNameColumn);
        }

        public void SetRowNameNull()
        {
            this[this.tableProjectRecordTable.RowNameColumn] = System.Convert.DBNull;
        }
        public bool IsDTMNull()
        {
            return this.IsNull(this.tableProjectRecordTable.DTMColumn);
        }

        public void SetDTMNull()
        {
            this[this.tableProjectRecordTable.DTMColumn] = System.Convert.DBNull;
        }

        public bool IsCustomAttributesNull()
        {
            return this.IsNull(this.tableProjectRecordTable.CustomAttributesColumn);
        }

        public void SetCustomAttributesNull()
        {
            this[this.tableProjectRecordTable.CustomAttributesColumn] = System.Convert.DBNull;
        }

        public bool IsEngineeringDataNull()
        {
            return this.IsNull(this.tableProjectRecordTable.EngineeringDataColumn);
        }

        public void SetEngineeringDataNull()
        {
            this[this.tableProjectRecordTable.EngineeringDataColumn] = System.Convert.DBNull;
        }

        public bool IsBinaryDTMNull()
        {
            return this.IsNull(this.tableProjectRecordTable.BinaryDTMColumn);
        }

        public void SetBinaryDTMNull()
        {
            this[this.tableProjectRecordTable.BinaryDTMColumn] = System.Convert.DBNull;
        }

        public bool IsBinaryCustomAttributesNull()
        {
            return this.IsNull(this.tableProjectRecordTable.BinaryCustomAttributesColumn);
        }

        public void SetBinaryCustomAttributesNull()
        {
            this[this.tableProjectRecordTable.BinaryCustomAttributesColumn] = System.Convert.DBNull;
        }

        public bool IsBinaryEngineeringDataNull()
        {
            return this.IsNull(this.tableProjectRecordTable.BinaryEngineeringDataColumn);
        }

        public void SetBinaryEngineeringDataNull()
        {
            this[this.tableProjectRecordTable.BinaryEngineeringDataColumn] = System.Convert.DBNull;
        }

        public bool IsDTMCatalogueNull()
        {
            return IsNull(this.tableCatalogue.DTMCatalogueColumn);
        }

        public void SetDTMCatalogueNull()
        {
            this[this.tableCatalogue.DTMCatalogueColumn] = System.Convert.DBNull;
        }


        #endregion

        #region properties

        /// <summary>
        /// Returns the same Hashtable instance, so changes made through it are the pending writes
        /// that FlushData will write.
        /// </summary>
        internal Hashtable CachedData
        {
            get
            {
                return m_cachedData;
            }
        }

        internal SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks.DBRecordEvents DBRecordEvents
        {
            get
            {
                return m_DBRecordEvents;
            }
        }

        /// <summary>
        /// Setting this changes the token directly, without touching the ReaderWriterLock or
        /// raising Locked or Unlocked.
        /// </summary>
        internal Guid LockId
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
        /// The same lock instance that AcquireWriteLock and ReleaseWriteLock operate on.
        /// </summary>
        internal ReaderWriterLock Lock
        {
            get
            {
                return m_lockSynchronisation;
            }
        }

        internal UserInformation CurrentUserInformation
        {
            get
            {
                return m_userInformation;
            }
            set
            {
                m_userInformation = value;
            }
        }

        internal ResourceManager DBRecordNodeResourceManager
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

        #endregion

        #region Private methods

        /// <summary>
        /// Parses two hex digits per byte from the start of the string; for example, "0AFF" gives
        /// {0x0A, 0xFF}. With an odd length the last character is dropped, because length / 2
        /// rounds down. A non-hex pair throws FormatException, and a null string throws on .Length.
        /// </summary>
        private byte[] ConvertStringToByteArray(String dataString)
        {
            int length = dataString.Length / 2;
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
            {
                byte value = Byte.Parse(dataString.Substring(i * 2, 2),
                    System.Globalization.NumberStyles.HexNumber,
                    CultureInfo.CurrentCulture);
                data[i] = value;
            }
            return data;
        }

        /// <summary>
        /// External data is the same hex text as internal data, only read from a file.
        /// </summary>
        private byte[] LoadByteDataInExternalMode(String name)
        {
            String hexString = LoadStringDataInExternalMode(name);
            return ConvertStringToByteArray(hexString);
        }

        private byte[] LoadByteDataInInternalMode(String name)
        {
            String hexString = LoadStringDataInInternalMode(name);
            return ConvertStringToByteArray(hexString);
        }

        /// <summary>
        /// Maps the data name to the file path stored in the matching column and then reads that
        /// file's Data element. The DTM, CustomAttributes and EngineeringData getters throw
        /// StrongTypingException until a save has set the column, so there is no path to read
        /// before then.
        /// </summary>
        private String LoadStringDataInExternalMode(String name)
        {
            string fileName;
            switch (name)
            {
                case "DTM":
                    fileName = this.DTM;
                    break;
                case "CustomAttributes":
                    fileName = this.CustomAttributes;
                    break;
                case "EngineeringData":
                    fileName = this.EngineeringData;
                    break;
                default:
                    fileName = String.Empty;
                    break;
            }

            String res;

            // Pass-through reads the file every time. ReadElementString needs the root to be a
            // Data element holding only text, and it returns that text unescaped, which matches
            // what WriteElementString writes on save.
            if (m_PassThroughMode)
            {
                XmlTextReader xmlReader = new XmlTextReader(fileName);
                xmlReader.ProhibitDtd = true;
                xmlReader.XmlResolver = null;
                res = xmlReader.ReadElementString("Data");
                xmlReader.Close();
            }
            else if (m_cachedData.ContainsKey(fileName))
            {
                string data = (string)m_cachedData[fileName];
                XmlDocument d = new XmlDocument();
                d.LoadXml(data);
                // InnerXml returns the markup as stored; for hex text this is the same string that
                // was saved.
                res = d.SelectSingleNode("Data").InnerXml;
            }
            else
            {
                XmlTextReader xmlReader = new XmlTextReader(fileName);
                xmlReader.ProhibitDtd = true;
                xmlReader.XmlResolver = null;
                // This caches the file on first read, so later reads and FlushData use the same
                // text. The value returned here is the raw inner markup, as cached reads return
                // InnerXml.
                xmlReader.MoveToContent();
                res = xmlReader.ReadInnerXml();
                xmlReader.Close();
                StringBuilder sb = new StringBuilder();
                sb.Append("<?xml version=\"1.0\"?><Data>")
                    .Append(res).Append("</Data>");
                m_cachedData.Add(fileName, sb.ToString());
            }
            return res;
        }

        private String LoadStringDataInInternalMode(String name)
        {
            String res = null;
            switch (name)
            {
                case "DTM":
                    res = this.BinaryDTM;
                    break;
                case "CustomAttributes":
                    res = this.BinaryCustomAttributes;
                    break;
                case "EngineeringData":
                    res = this.BinaryEngineeringData;
                    break;
                case "DTMCatalogue":
                    res = this.DTMCatalogue;
                    break;
            }
            return res;
        }

        private void SaveDataInExternalMode(String name, byte[] data, RecordType recordType)
        {
            // Each byte becomes two uppercase hex digits. The capacity is only a starting size,
            // and the builder grows as needed.
            StringBuilder sb = new StringBuilder(data.Length);
            foreach (byte b in data)
            {
                sb.AppendFormat("{0:X2}", b);
            }
            String stringData = sb.ToString();

            SaveDataInExternalMode(name, stringData, recordType);
        }

        /// <summary>
        /// Builds the target path from the project path's directory, a prefix chosen by recordType,
        /// RowName and the data name. For example, project C:\p\proj.xml, RecordType.DTM, RowName
        /// "R1" and name "DTM" give C:\p\DTMR1_DTM.xml, and other record types get no prefix. The
        /// path is then stored in the named column so later loads can find the file.
        /// </summary>
        private void SaveDataInExternalMode(String name, String stringData, RecordType recordType)
        {
            // FileInfo only parses the path here; DirectoryName is computed even if the project
            // file doesn't exist.
            FileInfo fi = new FileInfo(m_projectID);
            String nodeType;
            switch (recordType)
            {
                case RecordType.DTM:
                    nodeType = "DTM";
                    break;
                case RecordType.Topology:
                    nodeType = "Node";
                    break;
                default:
                    nodeType = String.Empty;
                    break;
            }
            // RowName must be set: its getter throws StrongTypingException on DBNull, which ends
            // the save before anything is written.
            String fileName = new StringBuilder(fi.DirectoryName).Append(Path.DirectorySeparatorChar)
                .Append(nodeType).Append(RowName).Append("_")
                .Append(name).Append(".xml")
                .ToString();
            // Pass-through writes an indented XML file at once, with the text escaped inside a
            // Data element.
            if (m_PassThroughMode)
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(fileName, null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteElementString("Data", stringData);
                xmlWriter.Flush();
                xmlWriter.Close();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<?xml version=\"1.0\"?><Data>")
                .Append(stringData).Append("</Data>");
                // Hashtable.Add throws on a duplicate key, so an earlier pending write for the
                // same file is removed first, and the latest save replaces it.
                if (m_cachedData.ContainsKey(fileName))
                {
                    m_cachedData.Remove(fileName);
                }
                m_cachedData.Add(fileName, sb.ToString());
            }
            // The column gets the file path, not the data. In non-pass-through mode the path names
            // a file that is written only when FlushData runs.
            switch (name)
            {
                case "DTM":
                    this.DTM = fileName;
                    break;
                case "CustomAttributes":
                    this.CustomAttributes = fileName;
                    break;
                case "EngineeringData":
                    this.EngineeringData = fileName;
                    break;
                case "DTMCatalogue":
                    this.DTM = fileName;
                    break;
            }
        }

        /// <summary>
        /// Uses the same two-digit uppercase hex encoding as external mode, and
        /// LoadByteDataInInternalMode reverses it.
        /// </summary>
        private void SaveDataInInternalMode(String name, byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length);
            foreach (byte b in data)
            {
                sb.AppendFormat("{0:X2}", b);
            }
            String stringData = sb.ToString();

            SaveDataInInternalMode(name, stringData);
        }

        /// <summary>
        /// Stores the text in the column for the name. Names not listed here change nothing, yet
        /// SaveData still runs the save delegate afterwards.
        /// </summary>
        private void SaveDataInInternalMode(String name, String stringData)
        {
            switch (name)
            {
                case "DTM":
                    this.BinaryDTM = stringData;
                    break;
                case "CustomAttributes":
                    this.BinaryCustomAttributes = stringData;
                    break;
                case "EngineeringData":
                    this.BinaryEngineeringData = stringData;
                    break;
                case "DTMCatalogue":
                    this.DTMCatalogue = stringData;
                    break;
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Add and remove go straight to m_DBRecordEvents, so these are the same handler lists
        /// reached through the Events property.
        /// </summary>
        public event Callbacks.DBRecordEvents.LockEventHandler Locked
        {
            add
            {
                m_DBRecordEvents.Locked += value;
            }
            remove
            {
                m_DBRecordEvents.Locked -= value;
            }
        }
              
        public event Callbacks.DBRecordEvents.LockEventHandler Unlocked
        {
            add
            {
                m_DBRecordEvents.Unlocked += value;
            }
            remove
            {
                m_DBRecordEvents.Unlocked -= value;
            }
        }

        public event Callbacks.DBRecordEvents.DataChangedEventHandler DataChanged
        {
            add
            {
                m_DBRecordEvents.DataChanged += value;
            }
            remove
            {
                m_DBRecordEvents.DataChanged -= value;
            }
        }
                
        #endregion
    }
}
