/*
 * Exposes the project file's tables as LINQ to SQL tables over a connection passed in by the
 * caller. Each property asks the DataContext for the table of its mapped entity class.
 */
using System.Data;
using System.Data.Linq;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
  internal class ProjectDatabase : DataContext
  {
    /// <summary>
    /// DataContext uses this connection for its queries and for submitting changes.
    /// </summary>
    public ProjectDatabase(IDbConnection connection)
      : base(connection)
    {
    }

    public Table<BinaryData> BinaryData
    {
      get { return GetTable<BinaryData>(); }
    }

    public Table<DTM> DTMs
    {
      get { return GetTable<DTM>(); }
    }

    public Table<DTMInstanceData> DTMInstanceData
    {
      get { return GetTable<DTMInstanceData>(); }
    }

    public Table<Project> Projects
    {
      get { return GetTable<Project>(); }
    }

    public Table<Topology> TopologyNodes
    {
      get { return GetTable<Topology>(); }
    }

    public Table<XmlData> XmlData
    {
      get { return GetTable<XmlData>(); }
    }
  }
}
