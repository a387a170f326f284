using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace SydaRio.FdtContainer.DbAdapter.Database
{
  /// <summary>
  /// One chunk of a binary value; rows sharing Id are joined in ascending Index order to rebuild it.
  /// </summary>
  [Table(Name = DatabaseConstants.BinaryDataTable.Name)]
  public class BinaryData
  {
    [Column(CanBeNull = false)]
    public Guid Id { get; set; }
    [Column(CanBeNull = false)]
    public int Index { get; set; }
    [Column(CanBeNull = false)]
    public Binary Data { get; set; }
    [Column(CanBeNull = false, IsPrimaryKey = true)]
    public Guid PrimaryKey { get; set; }
  }
}
