/*
 * Maps one XmlData row: a piece of a string identified by Id and ordered by Index, with its own
 * Guid primary key.
 */
using System;
using System.Data.Linq.Mapping;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
  [Table(Name = DatabaseConstants.XmlDataTable.Name)]
  public class XmlData
  {
    [Column(CanBeNull = false)]
    public Guid Id { get; set; }
    [Column(CanBeNull = false)]
    public int Index { get; set; }
    [Column(CanBeNull = false)]
    public string Data { get; set; }
    [Column(CanBeNull = false, IsPrimaryKey = true)]
    public Guid PrimaryKey { get; set; }
  }
}
