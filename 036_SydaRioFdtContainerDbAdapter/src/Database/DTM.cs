/*
 * Maps a DTMTable row for LINQ to SQL: a non-null Guid primary key, a format Guid and the owning
 * project's id.
 */
using System;
using System.Data.Linq.Mapping;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
  [Table(Name = DatabaseConstants.DTMTable.Name)]
  public class DTM
  {
    [Column(IsPrimaryKey = true, CanBeNull = false)]
    public Guid DTMId { get; set; }

    [Column(CanBeNull = false)]
    public Guid FormatId { get; set; }

    [Column(CanBeNull = false)]
    public int ProjectId { get; set; }
  }
}
