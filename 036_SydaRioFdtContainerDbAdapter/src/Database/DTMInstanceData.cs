/*
 * Maps a DTMInstanceDataTable row for LINQ to SQL, keyed by DataIndex rather than Id; Id and Key
 * are required, while Descriptor may be null.
 */
using System;
using System.Data.Linq.Mapping;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
  [Table(Name = DatabaseConstants.DTMInstanceDataTable.Name)]
  public class DTMInstanceData
  {
    [Column(CanBeNull = false)]
    public Guid Id { get; set; }
    [Column(CanBeNull = false)]
    public string Key { get; set; }
    [Column]
    public string Descriptor { get; set; }
    [Column(IsPrimaryKey = true, CanBeNull = false)]
    public Guid DataIndex { get; set; }
  }
}
