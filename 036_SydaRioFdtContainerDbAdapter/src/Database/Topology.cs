/*
 * Maps a TopologyTable row: a node Guid as the primary key, a data index Guid and the owning
 * project's id.
 */
using System;
using System.Data.Linq.Mapping;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
  [Table(Name = DatabaseConstants.TopologyTable.Name)]
  public class Topology
  {
    [Column(IsPrimaryKey = true, CanBeNull = false)]
    public Guid NodeId { get; set; }
    [Column(CanBeNull = false)]
    public Guid DataIndex { get; set; }

    [Column(CanBeNull = false)]
    public int ProjectId { get; set; }
  }
}
