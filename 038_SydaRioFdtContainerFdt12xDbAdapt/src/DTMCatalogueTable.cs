/*
 * Defines the typed DataTable behind the DTM catalogue: one string column, DTMCatalogue, written
 * as an XML attribute. Rows are built as DBRecordNode, or as DBProjectNode when the table is named
 * ProjectRecordData. Each row receives the table's save delegate, location, pass-through flag and
 * external flag, and CreateInstance and Clone carry these settings into copies. The row change and
 * delete overrides raise the standard DataTable events first, then raise typed events that carry
 * the row as a DBRecordNode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
    /// <summary>
    /// Definition for proj table
    /// </summary>
    internal class DTMCatalogueTable : DataTable, IEnumerable
    {
        #region Private Data
        private DataColumn      columnDTMCatalogue;
        /// <summary>
        /// Handed to every row built in NewRowFromBuilder; the owning DTMCatalogueNode passes its
        /// SaveProjectRecord here.
        /// </summary>
        private SaveDelegate    m_SaveFunction;
        private string          m_CatalogueLocation;
        private bool            m_externalMode;
        #endregion

        #region Construction and Access

        /// <summary>
        /// Builds the column through InitClass; this is the constructor used when the schema is
        /// created from scratch.
        /// </summary>
        internal DTMCatalogueTable(string name, SaveDelegate saveFunction, string location, bool passThrough, bool externalMode) :
            base(name)
        {
            m_SaveFunction = saveFunction;
            m_CatalogueLocation = location;
            m_PassThrough = passThrough ;
            m_externalMode = externalMode;
            InitClass();
        }

        /// <summary>
        /// Copies only the name and table-level settings from table, not its columns, so callers
        /// must add the columns afterwards, as DTMCatalogueNode does with Merge. table.DataSet must
        /// not be null, because the comparisons below read it.
        /// </summary>
        internal DTMCatalogueTable(DataTable table, SaveDelegate saveFunction, string location, bool passThrough, bool externalMode) :
            base(table.TableName)
        {
            m_SaveFunction = saveFunction;
            m_PassThrough = passThrough ;
            m_CatalogueLocation = location;
            m_externalMode = externalMode;
            // CaseSensitive, Locale and Namespace are copied only when they differ from the source
            // DataSet. Otherwise they keep following the DataSet this table joins.
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) 
            {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) 
            {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) 
            {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
            this.DisplayExpression = table.DisplayExpression;
        }

        /// <summary>
        /// Adds no columns. CreateInstance uses this constructor, and the base Clone then copies
        /// the schema into the new instance.
        /// </summary>
        public DTMCatalogueTable(SaveDelegate saveFunction, string location, bool passThrough, bool externalMode)
        {
            m_SaveFunction = saveFunction;
            m_CatalogueLocation = location;
            m_PassThrough = passThrough;
            m_externalMode = externalMode;
        }

        /// <summary>
        /// Number of rows in this table.
        /// </summary>
        [Browsable(false)]
        public int Count 
        {
            get 
            {
                return this.Rows.Count;
            }
        }


        /// <summary>
        /// Dereference a DBNode
        /// </summary>
        public DBRecordNode this[int index] 
        {
            get 
            {
                // Throws for an index outside 0..Count-1, and throws InvalidCastException if the
                // row is not a DBRecordNode.
                return ((DBRecordNode)(Rows[index]));
            }
        }
        #endregion

        #region events
        public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowChanged;

        public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowChanging;

        public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowDeleted;

        public event DBRecordNodeRowChangeEventHandler DBRecordNodeRowDeleting;
        #endregion
        
        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            // Enumerates the DataRow objects straight from Rows, in row order.
            return this.Rows.GetEnumerator();
        }

        #endregion

        public override DataTable Clone() 
        {
            // InitVars binds columnDTMCatalogue to the copied column, which base.Clone does not
            // do.
            DTMCatalogueTable cln = ((DTMCatalogueTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance()
        {
            // Passing the stored settings means rows built in clones and copies still get the same
            // save delegate, location and flags.
            return new DTMCatalogueTable(m_SaveFunction, m_CatalogueLocation, m_PassThrough, m_externalMode);
        }
		
        internal DataColumn DTMCatalogueColumn 
        {
            get 
            {
                return columnDTMCatalogue;
            }
        }
		
        internal void InitVars() 
        {
            columnDTMCatalogue = Columns["DTMCatalogue"];
        }
		
        internal DBRecordNode NewProjectRecordTableRow() 
        {
            return ((DBRecordNode)(NewRow()));
        }
		
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) 
        {
            // The table name alone picks the row class. Both row classes receive the same
            // delegate, location and flags, while GetRowType reports DBRecordNode.
            if (TableName == "ProjectRecordData") { return new DBProjectNode(builder, m_SaveFunction,m_CatalogueLocation, m_PassThrough, m_externalMode); }
            return new DBRecordNode(builder, m_SaveFunction,m_CatalogueLocation, m_PassThrough, m_externalMode); 
        }
		
        protected override Type GetRowType() 
        {
            return typeof(DBRecordNode);
        }
		
        protected override void OnRowChanged(DataRowChangeEventArgs e) 
        {
            if (e == null) 
            {
                throw new ArgumentNullException("e");
            }
            // The base event runs before the typed one. e.Row is cast to DBRecordNode, so a row of
            // any other type throws here; the three overrides below do the same.
            base.OnRowChanged(e);
            if ((this.DBRecordNodeRowChanged != null)) 
            {
                this.DBRecordNodeRowChanged(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
            }
        }
		
        protected override void OnRowChanging(DataRowChangeEventArgs e) 
        {
            if (e == null) 
            {
                throw new ArgumentNullException("e");
            }
            base.OnRowChanging(e);
            if ((this.DBRecordNodeRowChanging != null)) 
            {
                this.DBRecordNodeRowChanging(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
            }
        }
		
        protected override void OnRowDeleted(DataRowChangeEventArgs e) 
        {
            if (e == null) 
            {
                throw new ArgumentNullException("e");
            }
            base.OnRowDeleted(e);
            if ((this.DBRecordNodeRowDeleted != null)) 
            {
                this.DBRecordNodeRowDeleted(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
            }
        }
		
        protected override void OnRowDeleting(DataRowChangeEventArgs e) 
        {
            if (e == null) 
            {
                throw new ArgumentNullException("e");
            }
            base.OnRowDeleting(e);
            if ((this.DBRecordNodeRowDeleting != null)) 
            {
                this.DBRecordNodeRowDeleting(this, new DBRecordNodeRowChangeEvent(((DBRecordNode)(e.Row)), e.Action));
            }
        }
		
        private void InitClass() 
        {
            // MappingType.Attribute makes WriteXml write the value as an attribute of each row
            // element. The empty Namespace leaves that attribute without a namespace.
            columnDTMCatalogue = new DataColumn("DTMCatalogue", typeof(string), null, System.Data.MappingType.Attribute);
            base.Columns.Add(columnDTMCatalogue);
            columnDTMCatalogue.Namespace = "";
        }

        /// <summary>
        /// Defaults to true, but every constructor overwrites it.
        /// </summary>
        private bool m_PassThrough = true;
		
        private void RemoveProjectRecordTableRow(DBRecordNode row) 
        {
            this.Rows.Remove(row);
        }
		
        private void AddProjectRecordTableRow(DBRecordNode row) 
        {
            this.Rows.Add(row);
        }
		
        private DBRecordNode AddProjectRecordTableRow(string DTMCatalogue) 
        {
            DBRecordNode rowDBRecordNode = ((DBRecordNode)(NewRow()));
            // The array holds one value, which fills the first column, DTMCatalogue.
            rowDBRecordNode.ItemArray = new object[] {
                        DTMCatalogue};
            Rows.Add(rowDBRecordNode);
            return rowDBRecordNode;
        }
    }
}
