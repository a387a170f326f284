/*
 * Keeps the DTM catalogue as a DataSet with one typed table, DTMCatalogue, whose rows are
 * DBRecordNode objects, and stores the whole set as XML at the path passed in as projectID. The
 * public constructor builds the schema, loads the file if it exists and makes sure the table holds
 * at least one row. The serialization constructor and ReadXmlSerializable rebuild the same shape
 * from a schema or an XML reader and then merge the data in. SaveProjectRecord is handed to the
 * table as a SaveDelegate, and the table passes it to every row it creates, so a save from a row
 * rewrites the entire file. Every constructor hooks SchemaChanged so the cached table field is
 * rebound after a table is removed.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Globalization;
using System.IO;

namespace SydaRio.FdtContainer.Fdt12xDbAdapter
{
  /// <summary>
  ///Represents a strongly typed in-memory cache of data.
  ///</summary>
  internal class DTMCatalogueNode: DataSet
  {
    #region Private Members
    /// <summary>
    /// Cached reference to the DTMCatalogue table. InitClass sets it and InitVars rebinds it; it
    /// becomes null if that table is missing from Tables.
    /// </summary>
    private DTMCatalogueTable	tableDTMCatalogueTable;

    private bool m_externalMode;
    private bool m_passThroughMode;
    /// <summary>
    /// File path used both for reading and for writing the XML; it comes from the projectID
    /// argument.
    /// </summary>
    private string m_location;
    #endregion

    public DTMCatalogueNode(string projectID, bool passThrough, bool externalMode)
    {
      m_location = projectID;
      m_passThroughMode = passThrough;
      m_externalMode = externalMode;
      InitClass();
      CollectionChangeEventHandler schemaChangedHandler1 = new CollectionChangeEventHandler(SchemaChanged);
      Tables.CollectionChanged += schemaChangedHandler1;
      Relations.CollectionChanged += schemaChangedHandler1;
    }

    protected DTMCatalogueNode(string projectID, bool passThrough,
          SerializationInfo info, StreamingContext context, bool externalMode) 
    {
      m_location = projectID;
      m_passThroughMode = passThrough;
      m_externalMode = externalMode;
      // The schema string stored under XmlSchema decides the path. With it, the table is rebuilt
      // from that schema; without it, InitClass builds the default shape and reads the file.
      string strSchema = ((string)(info.GetValue("XmlSchema",typeof(string))));
      if ((strSchema != null)) 
      {
        DataSet ds = new DataSet();
        // DTD processing is turned off and no resolver is set, so parsing the schema text fetches
        // no external resources.
        ds.ReadXmlSchema(new XmlTextReader(new System.IO.StringReader(strSchema)) {ProhibitDtd=true, XmlResolver=null});
        if ((ds.Tables["DTMCatalogue"] != null)) 
        {
          // The typed table is added before Merge so the merged DTMCatalogue data lands in it.
          // With MissingSchemaAction.Add, a missing table would otherwise be created as a plain
          // DataTable.
          Tables.Add(new DTMCatalogueTable(ds.Tables["DTMCatalogue"], new SaveDelegate(SaveProjectRecord), m_location, m_passThroughMode, m_externalMode));
        }
        this.DataSetName = ds.DataSetName;
        this.Prefix = ds.Prefix;
        this.Namespace = ds.Namespace;
        this.Locale = ds.Locale;
        this.CaseSensitive = ds.CaseSensitive;
        this.EnforceConstraints = ds.EnforceConstraints;
        // MissingSchemaAction.Add also brings over the columns the typed table lacks, and
        // preserveChanges false lets incoming values overwrite existing ones.
        this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
        // InitVars must follow Merge so that the cached table field points at the table now in
        // Tables.
        this.InitVars();
      }
      else 
      {
        this.InitClass();
      }
      this.GetSerializationData(info, context);
      CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(SchemaChanged);
      Tables.CollectionChanged += schemaChangedHandler;
      Relations.CollectionChanged += schemaChangedHandler;
    }
		
    // Used by the base Clone, which creates the instance without arguments.
    private DTMCatalogueNode()
    {
      CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(SchemaChanged);
      Tables.CollectionChanged += schemaChangedHandler;
      Relations.CollectionChanged += schemaChangedHandler;
    }

    ~DTMCatalogueNode()
    {
    }

    //Utility to support an event call back from the catalog adapter
    public void SaveProjectRecord()
    {
      // Writes every table and row of this set to the location as XML. It is the SaveDelegate
      // target handed to the table, so saving one record rewrites the whole catalogue file.
      WriteXml(m_location);
    }

    /// <summary>
    ///Gets the value of the Location property.
    ///</summary>
    public string Location 
    {
      get
      {
        return m_location;
      }
    }

    /// <summary>
    ///Gets the Table DTMCatalogueTable.
    ///</summary>
    [
		Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
    ]
    public DTMCatalogueTable DTMCatalogueTable 
    {
      get 
      {
        return tableDTMCatalogueTable;
      }
    }

    /// <summary>
    /// base.Clone copies the schema into an instance made by the private constructor, which has no
    /// location or mode flags. Those are copied here, and InitVars then binds the cached table
    /// field on the copy.
    /// </summary>
    public override DataSet Clone() 
    {
      DTMCatalogueNode cln = ((DTMCatalogueNode)(base.Clone()));
      cln.m_location = m_location;
      cln.m_passThroughMode = m_passThroughMode;
      cln.m_externalMode = m_externalMode;
      cln.InitVars();
      return cln;
    }
	
    internal void InitVars()
    {
      tableDTMCatalogueTable = ((DTMCatalogueTable)(Tables["DTMCatalogue"]));
      if ((tableDTMCatalogueTable != null)) 
      {
        tableDTMCatalogueTable.InitVars();
      }
    }

    #region Specialized Utility Operation to support changing location when doing Save As
    internal void SaveXML()
    {
      WriteXml(m_location);
    }
    #endregion
	
    protected override bool ShouldSerializeTables()
    {
      return false;
    }
		
    protected override bool ShouldSerializeRelations()
    {
      return false;
    }
		
    protected override void ReadXmlSerializable(XmlReader reader)
    {
      // Reset empties the set first, so the reader's content replaces the current tables instead
      // of adding to them.
      Reset();
      DataSet ds = new DataSet();
      ds.ReadXml(reader);
      if ((ds.Tables["DTMCatalogue"] != null)) 
      {
        // This DTMCatalogueTable constructor copies only the name and settings, not the columns;
        // the Merge below adds the columns and rows.
        Tables.Add(new DTMCatalogueTable(ds.Tables["DTMCatalogue"], new SaveDelegate(SaveProjectRecord), m_location, m_passThroughMode, m_externalMode));
      }
      this.DataSetName = ds.DataSetName;
      this.Prefix = ds.Prefix;
      this.Namespace = ds.Namespace;
      this.Locale = ds.Locale;
      this.CaseSensitive = ds.CaseSensitive;
      this.EnforceConstraints = ds.EnforceConstraints;
      this.Merge(ds, false, System.Data.MissingSchemaAction.Add);
      this.InitVars();
    }
		
    protected override XmlSchema GetSchemaSerializable()
    {
      // The schema is written to a memory stream, rewound to position 0 and parsed back, which
      // gives an XmlSchema object for the current tables.
      System.IO.MemoryStream stream = new System.IO.MemoryStream();
      WriteXmlSchema(new XmlTextWriter(stream, null));
      stream.Position = 0;
      return XmlSchema.Read(new XmlTextReader(stream) {ProhibitDtd=true, XmlResolver=null}, null);
    }
		
    private void InitClass()
    {
      DataSetName = "DTMCatalogueFile";
      Prefix = string.Empty; //No prefix for VDM files!!!!
      Namespace = "http://tempuri.org/XMLSchema.xsd";
      Locale = new System.Globalization.CultureInfo("en-US");
      CaseSensitive = false;
      EnforceConstraints = true;
      // Creating the typed table and its DTMCatalogue column before ReadXml lets the file's rows
      // load into DBRecordNode rows.
      tableDTMCatalogueTable = new DTMCatalogueTable("DTMCatalogue", new SaveDelegate(SaveProjectRecord), m_location, m_passThroughMode, m_externalMode);
      Tables.Add(tableDTMCatalogueTable);
      try
      {
        // File.Exists returns false for a missing, null or empty path, so a new catalogue starts
        // empty. Any exception from ReadXml is caught and ignored, which leaves whatever rows were
        // read before it.
        if (File.Exists(m_location))
        {
          ReadXml(m_location);
        }
      }
      catch
      {
      }
      // Example: when there is no file yet, Count is 0 and one empty row is added. A file with two
      // rows leaves both untouched.
      if (tableDTMCatalogueTable.Rows.Count == 0)
      {
        //Project Node has to have one row!!!!
        DBRecordNode newRow = tableDTMCatalogueTable.NewProjectRecordTableRow();
        tableDTMCatalogueTable.Rows.Add(newRow);
      }
    }
		#region Collection Helper Methods
    private bool ShouldSerializeProjectRecordTable()
    {
      return false;
    }

    private void SchemaChanged(object sender, CollectionChangeEventArgs e)
    {
      // Only removals matter here. InitVars rereads Tables, so removing the DTMCatalogue table
      // sets the cached field to null.
      if ((e.Action == CollectionChangeAction.Remove))
      {
        InitVars();
      }
    }
		#endregion
  }
}
