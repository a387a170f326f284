/*
 * A typed DataTable of named rows, keyed by RowName, with seven string columns. Each row it
 * creates is a DBProjectNode when the table is named ProjectRecordData and a DBRecordNode
 * otherwise. Every row receives the table's save callback, project id, pass-through flag and
 * external-mode flag. AddRow and RemoveRow change rows only after checking a lock id against the
 * lock held on ProjectNode, so ProjectNode must be set before either is called. In external mode,
 * removing a row first deletes the files whose paths sit in its DTM, EngineeringData and
 * CustomAttributes cells. Each DataTable row event is re-raised as a typed event carrying the row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Resources;
using System.Collections;
using System.Reflection;
using System.IO;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
  /// <summary>
  ///Represents the strongly named DataTable class.
  ///</summary>
  [Serializable()]
  [ComVisible(false)]
  public class ProjectRecordTable : DataTable, IEnumerable {
        /// <summary>
        /// Cached column references. InitClass creates them, and InitVars rebinds them by name
        /// after a clone, so they must always point at this table's own columns.
        /// </summary>
        private DataColumn columnName;
        private DataColumn columnDTM;
        private DataColumn columnCustomAttributes;
        private DataColumn columnEngineeringData;
        private DataColumn columnBinaryDTM;
        private DataColumn columnBinaryCustomAttributes;
        private DataColumn columnBinaryEngineeringData;
        /// <summary>
        /// The table reads the external-mode flag itself in RemoveRow; it only hands the
        /// pass-through flag on. Both flags go to every row built in NewRowFromBuilder and to the
        /// copy made by CreateInstance.
        /// </summary>
        private bool m_PassThrough = true;
        /// <summary>
        /// Node whose lock guards AddRow and RemoveRow. While it is null, those calls fail and the
        /// error surfaces as AddRowException or RemoveRowException.
        /// </summary>
        private DBRecordNode m_projectNode;
        private SaveDelegate m_SaveFunction;
        private String m_projectID = null;

      //Ressource manager
      private ResourceManager m_resourcemanager = null;
      //External Mode
      private bool m_externalMode = false;

    /// <summary>
    /// Typed counterparts of the DataTable row events, raised after the base handlers with the row
    /// cast to DBRecordNode.
    /// </summary>
    public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowChanged;
    public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowChanging;
    public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowDeleted;
    public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowDeleting;

    /// <summary>
    /// Deserialization constructor. Only the base table state is restored; the private fields keep
    /// their initializers, so pass-through is true and the rest are null or false.
    /// </summary>
    protected ProjectRecordTable(SerializationInfo info, StreamingContext context)
      : base(info, context) {
    }

      /// <summary>
      /// Builds the table with the seven columns and the RowName primary key already in place.
      /// </summary>
      internal ProjectRecordTable(String name, SaveDelegate saveFunction, string projectID, bool passThrough, bool externalMode)
          : base(name)
      {
        this.m_SaveFunction = saveFunction;
        this.m_projectID = projectID;
        this.m_PassThrough = passThrough;
        this.m_externalMode = externalMode;
        // AddRow and RemoveRow take their localized exception messages from this resource set in
        // the executing assembly.
        m_resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings", Assembly.GetExecutingAssembly());
        this.InitClass();
    }

      /// <summary>
      /// Copies table-level settings from an existing table. CaseSensitive, Locale and Namespace
      /// are copied only when they differ from the source's DataSet, so table.DataSet must not be
      /// null. No columns are created here.
      /// </summary>
      internal ProjectRecordTable(DataTable table, SaveDelegate saveFunction, string projectID, bool passThrough, bool externalMode)
          : base(table.TableName) {
          this.m_SaveFunction = saveFunction;
          this.m_PassThrough = passThrough;
          this.m_externalMode = externalMode;
       if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
         this.CaseSensitive = table.CaseSensitive;
       }
       if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
         this.Locale = table.Locale;
       }
       if ((table.Namespace != table.DataSet.Namespace)) {
         this.Namespace = table.Namespace;
       }
       this.Prefix = table.Prefix;
       this.MinimumCapacity = table.MinimumCapacity;
       this.DisplayExpression = table.DisplayExpression;
       this.m_projectID = projectID;
       m_resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings", Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Used by CreateInstance. It adds no columns, because DataTable.Clone copies the schema into
    /// the new instance afterwards.
    /// </summary>
    public ProjectRecordTable(SaveDelegate saveFunction, string projectID, bool passThrough, bool externalMode)
    {
        this.m_SaveFunction = saveFunction;
        this.m_externalMode = externalMode;
        this.m_projectID = projectID;
        this.m_PassThrough = passThrough;
        m_resourcemanager = new ResourceManager("SydaRio.FdtContainer.Fdt12xDbAdapter.Resource_Files.DBLanguageStrings", Assembly.GetExecutingAssembly());
    }

    public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
      base.GetObjectData(info, context);
    }

    [Browsable(false)]
    public int Count {
      get {
        return this.Rows.Count;
      }
    }

    public DBRecordNode this[int index] {
      get {
        return ((DBRecordNode)(this.Rows[index]));
      }
    }

    /// <summary>
    /// Enumerates the DataRowCollection, so items arrive typed as object and the caller must cast
    /// them to DBRecordNode.
    /// </summary>
    public System.Collections.IEnumerator GetEnumerator() {
        return this.Rows.GetEnumerator();
    }

    /// <summary>
    /// base.Clone builds the copy through CreateInstance and copies the schema. InitVars then
    /// points the copy's column fields at its own columns; without it they would stay null.
    /// </summary>
    public override System.Data.DataTable Clone() {
      ProjectRecordTable cln = ((ProjectRecordTable)(base.Clone()));
      cln.InitVars();
      return cln;
    }

    /// <summary>
    /// Carries the save callback, project id and both flags over, so rows created in a clone are
    /// built like rows created here.
    /// </summary>
    protected override System.Data.DataTable CreateInstance() {
      return new ProjectRecordTable(this.m_SaveFunction, this.m_projectID, this.m_PassThrough, this.m_externalMode);
    }

    /// <summary>
    /// Adds a row named row after two lock checks: the project node must hold a non-empty lock id,
    /// and lockId must pass its CheckLockId. Every failure is rethrown as AddRowException with the
    /// original as inner exception. That includes both lock checks and a duplicate name rejected by
    /// the primary key. For example, an empty project lock yields AddRowException wrapping
    /// NodeNotLockedException.
    /// </summary>
    public DBRecordNode AddRow(System.Guid lockId, String row)
    {
        try{
            Guid id = this.m_projectNode.LockId;
            if (id.Equals(System.Guid.Empty))
            {
                throw new NodeNotLockedException(m_resourcemanager.GetString("NodeNotLocked"));
            }
            if (!this.m_projectNode.CheckLockId(lockId))
            {
                throw new InvalidLockIdException(m_resourcemanager.GetString("InvalidLockID"));
            }
            // The row comes from NewRow, so NewRowFromBuilder picks its concrete type. Only its
            // name is set before it is added.
            DBRecordNode row2 = this.NewProjectRecordTableRow();
            row2.RowName = row;
            this.AddProjectRecordTableRow(row2);
            return row2;
        }
        catch (Exception ex)
        {
          throw new AddRowException(m_resourcemanager.GetString("AddRowError"), ex);
        }
    }

    /// <summary>
    /// Runs the same two lock checks as AddRow, then removes the row whose RowName equals row. An
    /// unknown name is silently ignored, and failures are rethrown as RemoveRowException.
    /// </summary>
    public void RemoveRow(System.Guid lockId, String row)
    {
        try
        {
            if (this.m_projectNode.LockId.Equals(System.Guid.Empty))
            {
                throw new NodeNotLockedException(m_resourcemanager.GetString("NodeNotLocked"));
            }
            if (this.m_projectNode.CheckLockId(lockId) == false)
            {
                throw new InvalidLockIdException(m_resourcemanager.GetString("InvalidLockID"));
            }
            // Find searches the RowName primary key set up in InitClass.
            DBRecordNode foundRow = (DBRecordNode)Rows.Find(row);
            if (foundRow != null)
            {
                // Files are deleted before the row leaves the table, while its cells can still be
                // read.
                if (m_externalMode)
                    RemoveXmlFileInExternalMode(foundRow);
                Rows.Remove(foundRow);

            }
        }
        catch (Exception ex)
        {
            throw new RemoveRowException(m_resourcemanager.GetString("RemoveRowError"), ex);
        }
    }

      public DBRecordNode ProjectNode
      {
          get { return m_projectNode; }
          set { m_projectNode = value; }
      }

      /// <summary>
      /// Returns Ressource manager
      /// </summary>
      public ResourceManager ProjectRecordTableResourceManager
      {
          get { return m_resourcemanager; }
      }

    internal DataColumn RowNameColumn
    {
      get {
        return this.columnName;
      }
    }

    internal DataColumn DTMColumn {
      get {
        return this.columnDTM;
      }
    }

    internal DataColumn CustomAttributesColumn {
      get {
        return this.columnCustomAttributes;
      }
    }

    internal DataColumn EngineeringDataColumn {
      get {
        return this.columnEngineeringData;
      }
    }

    internal DataColumn BinaryDTMColumn {
      get {
        return this.columnBinaryDTM;
      }
    }

    internal DataColumn BinaryCustomAttributesColumn {
      get {
        return this.columnBinaryCustomAttributes;
      }
    }

    internal DataColumn BinaryEngineeringDataColumn {
      get {
        return this.columnBinaryEngineeringData;
      }
    }

    /// <summary>
    /// Rebinds the column fields by name. A column missing from the table leaves its field null.
    /// </summary>
    internal void InitVars() {

      this.columnName = base.Columns["RowName"];
      this.columnDTM = base.Columns["DTM"];
      this.columnCustomAttributes = base.Columns["CustomAttributes"];
      this.columnEngineeringData = base.Columns["EngineeringData"];
      this.columnBinaryDTM = base.Columns["BinaryDTM"];
      this.columnBinaryCustomAttributes = base.Columns["BinaryCustomAttributes"];
      this.columnBinaryEngineeringData = base.Columns["BinaryEngineeringData"];
    }

    internal DBRecordNode NewProjectRecordTableRow() {
        return ((DBRecordNode)(this.NewRow()));
    }

    /// <summary>
    /// DataTable calls this whenever it creates a row. Only a table named exactly ProjectRecordData
    /// produces DBProjectNode rows.
    /// </summary>
    protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
        if (this.TableName == "ProjectRecordData")
            return new DBProjectNode(builder, this.m_SaveFunction, this.m_projectID, this.m_PassThrough, this.m_externalMode);
        else
            return new DBRecordNode(builder, this.m_SaveFunction, this.m_projectID, this.m_PassThrough, this.m_externalMode);
    }

    protected override System.Type GetRowType() {
        return typeof(DBRecordNode);
    }

    /// <summary>
    /// The base handler runs first, so ordinary RowChanged subscribers hear of the change before
    /// DBRecordNodeRowChanged handlers. A null argument is rejected before either runs.
    /// </summary>
    protected override void OnRowChanged(DataRowChangeEventArgs e) {
        if (e == null) {
            throw new ArgumentNullException("e");
        }
        base.OnRowChanged(e);
        if ((this.DBRecordNodeRowChanged != null)) {
            this.DBRecordNodeRowChanged(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
        }
    }

    protected override void OnRowChanging(DataRowChangeEventArgs e) {
        if (e == null) {
            throw new ArgumentNullException("e");
        }
        base.OnRowChanging(e);
        if ((this.DBRecordNodeRowChanging != null)) {
            this.DBRecordNodeRowChanging(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
        }
    }

    protected override void OnRowDeleted(DataRowChangeEventArgs e) {
        if (e == null) {
            throw new ArgumentNullException("e");
        }
        base.OnRowDeleted(e);
        if ((this.DBRecordNodeRowDeleted != null)) {
            this.DBRecordNodeRowDeleted(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
        }
    }

    protected override void OnRowDeleting(DataRowChangeEventArgs e) {
        if (e == null) {
            throw new ArgumentNullException("e");
        }
        base.OnRowDeleting(e);
        if ((this.DBRecordNodeRowDeleting != null)) {
            this.DBRecordNodeRowDeleting(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
        }
    }

    /// <summary>
    /// Creates all seven columns as strings mapped to XML attributes with no namespace. It makes
    /// RowName the primary key, which keeps names unique and non-null and lets Rows.Find look them
    /// up.
    /// </summary>
    private void InitClass() {
      this.columnName = new DataColumn("RowName", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnName);
      this.columnDTM = new DataColumn("DTM", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnDTM);
      this.columnCustomAttributes = new DataColumn("CustomAttributes", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnCustomAttributes);
      this.columnEngineeringData = new DataColumn("EngineeringData", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnEngineeringData);
      this.columnBinaryDTM = new DataColumn("BinaryDTM", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnBinaryDTM);
      this.columnBinaryCustomAttributes = new DataColumn("BinaryCustomAttributes", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnBinaryCustomAttributes);
      this.columnBinaryEngineeringData = new DataColumn("BinaryEngineeringData", typeof(string), null, MappingType.Attribute);
      base.Columns.Add(this.columnBinaryEngineeringData);
      this.columnName.Namespace = global::System.String.Empty;
      this.columnDTM.Namespace = global::System.String.Empty;
      this.columnCustomAttributes.Namespace = global::System.String.Empty;
      this.columnEngineeringData.Namespace = global::System.String.Empty;
      this.columnBinaryDTM.Namespace = global::System.String.Empty;
      this.columnBinaryCustomAttributes.Namespace = global::System.String.Empty;
      this.columnBinaryEngineeringData.Namespace = global::System.String.Empty;
      this.PrimaryKey = new DataColumn[] {
            this.columnName};
    }

    private void RemoveProjectRecordTableRow(DBRecordNode row) {
      this.Rows.Remove(row);
    }

    private void AddProjectRecordTableRow(DBRecordNode row) {
      this.Rows.Add(row);
    }

    /// <summary>
    /// Fills the first four columns in column order. ItemArray with fewer values than columns
    /// leaves the three binary columns at their defaults.
    /// </summary>
    private DBRecordNode AddProjectRecordTableRow(
                string RowName, 
                string DTM, 
                string CustomAttributes, 
                string EngineeringData) {
        DBRecordNode rowProjectRecordTableRow = ((DBRecordNode)(this.NewRow()));
        rowProjectRecordTableRow.ItemArray = new object[] {
                RowName,
                DTM,
                CustomAttributes,
                EngineeringData};
        this.Rows.Add(rowProjectRecordTableRow);
        return rowProjectRecordTableRow;
    }

      /// <summary>
      /// Removes xml file in external mode
      /// </summary>
      /// <param name="foundRow">Found row</param>
      private void RemoveXmlFileInExternalMode(DBRecordNode foundRow)
      {
          // Each of the three path columns is read inside its own try block. A cell that cannot be
          // read leaves its value empty, so that one file is skipped while the others are still
          // handled.
          FileInfo fi;

          string dtm = string.Empty;
          try { dtm = foundRow.DTM; }
          catch { }
          // Only a non-empty value is treated as a file path, and a path whose file does not exist
          // is skipped. A delete that fails throws out to RemoveRow, so the row stays in the table
          // and RemoveRowException is raised.
          if (dtm != string.Empty)
          {
              fi = new FileInfo(dtm);
              if (fi.Exists)
                  fi.Delete();
          }

          string engineeringData = string.Empty;
          try { engineeringData = foundRow.EngineeringData; }
          catch { }
          if (engineeringData != string.Empty)
          {
              fi = new FileInfo(engineeringData);
              if (fi.Exists)
                  fi.Delete();
          }

          string customAttributes = string.Empty;
          try { customAttributes = foundRow.CustomAttributes; }
          catch { }
          if (customAttributes != string.Empty)
          {
              fi = new FileInfo(customAttributes);
              if (fi.Exists)
                  fi.Delete();
          }
      }

  } //End of ProjectRecordTable
}
